CREATE TABLE [dbo].[tblDts] (
    [ID] int NOT NULL PRIMARY KEY,
    [Name] nvarchar(50) NOT NULL,
    [Amount] decimal(10, 2) NULL
)
