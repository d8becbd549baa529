INSERT [dbo].[tblDts] ([ID], [Name], [Amount]) VALUES (1, N'Alice', 10.50)
INSERT [dbo].[tblDts] ([ID], [Name], [Amount]) VALUES (2, N'Bob', 20.00)
INSERT [dbo].[tblDts] ([ID], [Name], [Amount]) VALUES (3, N'Carol', NULL)
