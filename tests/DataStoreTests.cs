/*
 * Tests creating databases from folders of scripts, and reading them through VNDataStore.
 * ScriptedDBs writes two database folders under one temporary directory and creates both in its
 * constructor; xUnit builds it once through IClassFixture and shares it with every test in
 * DataStoreTests. The tests read each database's rows back, check the false result for a folder
 * without DBInfo.ini, for databases that already exist and for a failing script, and check
 * ExecuteScalar and MainDataTable.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MqDBTools404;
using Xunit;

namespace VNDBUtils.Tests
{
    // Two databases of their own, made once on the MariaDB stand-in (stubs/mariadb.sh) from a folder of scripts.
    public class ScriptedDBs
    {
        public String sFolder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// A new GUID in each name keeps runs from meeting databases left by earlier ones.
        /// </summary>
        public String sDBA = "VNTestA" + Guid.NewGuid().ToString("N");
        public String sDBB = "VNTestB" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Kept so that a test can assert the result, since the constructor asserts nothing.
        /// </summary>
        public Boolean bCreated;

        public ScriptedDBs()
        {
            WriteDB(sFolder, sDBA, "Alice", "Bob", "Carol");
            WriteDB(sFolder, sDBB, "Dave", "Erin");
            bCreated = new VNDBScripter().CreateDBsFromFolder(sFolder, "localhost");
        }

        public String WriteDB(String sParent, String sDBName, params String[] aNames)
        {
            String sDir = Path.Combine(sParent, sDBName);
            Directory.CreateDirectory(Path.Combine(sDir, "Schema"));
            Directory.CreateDirectory(Path.Combine(sDir, "Data"));
            // The ini names the database after its own folder.
            File.WriteAllText(Path.Combine(sDir, "DBInfo.ini"), "[DBInfo]\nName=" + sDBName + "\n");
            File.WriteAllText(Path.Combine(sDir, "Schema", "tblDts.sql"), "CREATE TABLE [dbo].[tblDts] ([ID] int NOT NULL, [Name] nvarchar(50) NOT NULL)");
            // For Alice and Bob this writes "INSERT [dbo].[tblDts] ([ID], [Name]) VALUES (1,
            // N'Alice')" and then the same with 2 and Bob, one per line; with no names the file is
            // empty.
            File.WriteAllText(Path.Combine(sDir, "Data", "tblDts.sql"),
                String.Concat(aNames.Select((sName, i) => "INSERT [dbo].[tblDts] ([ID], [Name]) VALUES (" + (i + 1) + ", N'" + sName + "')\r\n")));
            // Returns the database's folder, so that callers can rewrite its scripts and pass its
            // parent to CreateDBsFromFolder.
            return sDir;
        }

        public VNDataStore Store(String sDBName)
        {
            return new VNDataStore(new CMqDataStore("Server=localhost;Database=" + sDBName + ";User ID=sa", cenDataStoreType.cenRecords));
        }
    }

    public class DataStoreTests : IClassFixture<ScriptedDBs>
    {
        private ScriptedDBs m_oDBs;

        public DataStoreTests(ScriptedDBs oDBs)
        {
            m_oDBs = oDBs;
        }

        private String[] Rows(String sDBName)
        {
            // ORDER BY ID fixes the row order that Assert.Equal compares.
            DataSet oData = m_oDBs.Store(sDBName).ExecuteQuery("SELECT ID, Name FROM tblDts ORDER BY ID");
            return oData.Tables[0].Rows.Cast<DataRow>().Select(oRow => oRow["ID"] + " " + oRow["Name"]).ToArray();
        }

        // reads each database back through ExecuteQuery, which makes this ExecuteQuery's test too
        [Fact]
        public void CreateDBsFromFolder_FillsEachDatabaseWithItsOwnRows()
        {
            Assert.True(m_oDBs.bCreated);
            Assert.Equal(new[] { "1 Alice", "2 Bob", "3 Carol" }, Rows(m_oDBs.sDBA));
            Assert.Equal(new[] { "1 Dave", "2 Erin" }, Rows(m_oDBs.sDBB));
        }

        [Fact]
        public void CreateDBsFromFolder_IsFalseWithoutDBInfoOrWhenTheDatabaseExists()
        {
            String sNoINI = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(sNoINI, "NoDBInfo"));
            Assert.False(new VNDBScripter().CreateDBsFromFolder(sNoINI, "localhost"));
            // The fixture's databases already exist, so running the same folder again must give
            // false.
            Assert.False(new VNDBScripter().CreateDBsFromFolder(m_oDBs.sFolder, "localhost"));
        }

        [Fact]
        public void CreateDBsFromFolder_IsFalseWhenAnEarlierScriptFailsAndALaterOneWorks()
        {
            // the data file's first insert fails, its second works
            String sData = m_oDBs.WriteDB(Directory.CreateTempSubdirectory().FullName, "VNTestC" + Guid.NewGuid().ToString("N"));
            // Replaces the data file, which is empty because no names were given.
            File.WriteAllText(Path.Combine(sData, "Data", "tblDts.sql"), "INSERT [dbo].[tblNone] ([ID]) VALUES (1)\r\nINSERT [dbo].[tblDts] ([ID], [Name]) VALUES (1, N'Alice')\r\n");
            // The parent is a new temporary directory that holds only this database.
            Assert.False(new VNDBScripter().CreateDBsFromFolder(Path.GetDirectoryName(sData), "localhost"));

            // each schema file fills the other's table, so whichever runs first fails and the last works
            String sSchema = m_oDBs.WriteDB(Directory.CreateTempSubdirectory().FullName, "VNTestD" + Guid.NewGuid().ToString("N"), "Alice");
            // Appends an insert into tblOther, which needs tblOther to exist before tblDts.sql
            // runs.
            File.AppendAllText(Path.Combine(sSchema, "Schema", "tblDts.sql"), "; INSERT [dbo].[tblOther] ([ID]) VALUES (1)");
            File.WriteAllText(Path.Combine(sSchema, "Schema", "tblOther.sql"), "CREATE TABLE [dbo].[tblOther] ([ID] int NOT NULL); INSERT [dbo].[tblDts] ([ID], [Name]) VALUES (0, N'')");
            Assert.False(new VNDBScripter().CreateDBsFromFolder(Path.GetDirectoryName(sSchema), "localhost"));
        }

        [Fact]
        public void ExecuteScalar_GivesTheRowCount()
        {
            // The count is compared as the long 3L, not the int 3.
            Assert.Equal(3L, m_oDBs.Store(m_oDBs.sDBA).ExecuteScalar("SELECT COUNT(*) FROM tblDts"));
        }

        [Fact]
        public void MainDataTable_IsTblUserForUsersElseTblDts()
        {
            // The connection strings are empty because MainDataTable is tested here only against
            // the store type.
            Assert.Equal("tblUser", new VNDataStore(new CMqDataStore("", cenDataStoreType.cenUsers)).MainDataTable);
            Assert.Equal("tblDts", new VNDataStore(new CMqDataStore("", cenDataStoreType.cenRecords)).MainDataTable);
        }
    }
}
