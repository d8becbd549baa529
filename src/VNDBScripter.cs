/*
 * Builds SQL Server databases from a folder tree of scripts, one database per subfolder.
 * CreateDBsFromFolder hands each subfolder to CreateDBFromScripts. That method reads the name from
 * DBInfo.ini, creates the database under an SA login, logs in as the application user and runs the
 * Schema scripts before the Data scripts through ExecuteSQLFiles and ExecuteSQL. The one
 * CMqSQLServer object carries each login through these later calls. Failures are logged and become
 * false results instead of exceptions.
 */
using System;
using MqSQL10;
using MqDBTools404;
using System.IO;
using MqCenInt;
using MqCenSharedRes;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VNDBUtils
{
    [ComVisible(true)]
    public class VNDBScripter
    {
        /// <summary>
        /// Every subfolder is tried even after one fails, so the result is true only when all
        /// succeed. An empty folder gives true, and an exception such as a missing sFolder gives
        /// false.
        /// </summary>
        [ComVisible(true)]
        public Boolean CreateDBsFromFolder(String sFolder, String sSQLServer)
        {

            try
            {
                Boolean bAllOK = true;
                foreach (String sDBDir in Directory.GetDirectories(sFolder))
                {
                    if (CreateDBFromScripts(sDBDir, sSQLServer) == false)
                    {
                        MqUtilsNET.MqEventLog.LogWarning("VNDBScripter.CreateDBsFromFolder - failed with folder " + sDBDir);
                        bAllOK = false;
                    }
                }

                return bAllOK;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when a new database was created and all its Data scripts ran. A
        /// missing ini file, empty name, failed login, existing database or absent Schema or Data
        /// folder gives false.
        /// </summary>
        Boolean CreateDBFromScripts(String sDBInfoFolder, String sSQLServer)
        {
            try
            {
                Boolean bRetVal = false;

                String sINIFile = Path.Combine(sDBInfoFolder, "DBInfo.ini");
                if (File.Exists(sINIFile))
                {
                    MqUtilsNET.VNIniMgr oINI = new MqUtilsNET.VNIniMgr(sINIFile);
                    String sDBName = oINI.Read("Name", "DBInfo");
                    String sUsername = "censusapplication";
                    String sPassword = this.CEN_PASSWORD();

                    if (sDBName != "")
                    {

                        CMqSQLServer oMqSQLServer = new CMqSQLServer();
                        String sLogInMsg = "";
                        Boolean bLogInSA = true;
                        // sSQLServer is passed by ref, so any value this call writes back is what
                        // the later log in to the new database uses.
                        if (oMqSQLServer.LogInSA(ref sLogInMsg, ref sSQLServer, ref bLogInSA))
                        {
                            //Create db;

                            string sSQL = "SELECT COUNT(*) FROM sys.databases WHERE Name='" + sDBName.Replace("'", "''") + "'";
                            string sOneResultMsg = null;
                            // A count of zero means no database has that name. Single quotes were
                            // doubled so the name stays inside the literal, e.g. O'Brien is
                            // matched as 'O''Brien'.
                            if ((int)oMqSQLServer.RunStoredProcedureOneResult(ref sSQL, ref sOneResultMsg) == 0) //not found, OK to create DB
                            {
                                MqUtilsNET.MqEventLog.LogInformation("Creating Database " + sDBName);

                                // Closing brackets are doubled inside the bracketed identifier, so
                                // a name like a]b becomes [a]]b].
                                sSQL = "CREATE DATABASE [" + sDBName.Replace("]", "]]") + "]";
                                Boolean bDone = false;
                                int lRetVal = 0;
                                int lRetValCount = 0;
                                if (oMqSQLServer.RunStoredProcedureNoResults(ref sSQL, ref bDone, ref lRetVal, ref lRetValCount))
                                {

                                    // This step has its own try, so a failure here is only logged
                                    // and the schema and data still run.
                                    try
                                    {
                                        //Turn Auto Close OFF to prevent a crash when many different DBs are created
                                        sSQL = "ALTER DATABASE [" + sDBName.Replace("]", "]]") + "] SET AUTO_CLOSE OFF";
                                        Boolean bSuccess = false;
                                        int iRetVal = 0;
                                        int iRetValCount = 0;
                                        oMqSQLServer.RunStoredProcedureNoResults(ref sSQL, ref bSuccess, ref iRetVal, ref iRetValCount);
                                    }
                                    catch (Exception)
                                    {
                                        MqUtilsNET.MqEventLog.LogWarning("Unable to set Auto Close to off for " + sDBName);
                                    }

                                    if (oMqSQLServer.LogIn(ref sUsername, ref sPassword, ref sDBName,
                                        ref sSQLServer))
                                    {

                                        String sSchemaFolder = Path.Combine(sDBInfoFolder, "Schema");
                                        String sDataFolder = Path.Combine(sDBInfoFolder, "Data");

                                        // If either folder is missing, nothing runs and the call
                                        // returns false, leaving the database created but empty.
                                        if (Directory.Exists(sSchemaFolder) && Directory.Exists(sDataFolder))
                                        {

                                            // Data runs only after every schema file succeeded.
                                            // Schema files run whole (false), while data files are
                                            // split per INSERT (true).
                                            if (ExecuteSQLFiles(sSchemaFolder, oMqSQLServer, false))
                                            {
                                                bRetVal = ExecuteSQLFiles(sDataFolder, oMqSQLServer, true);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MqUtilsNET.MqEventLog.LogWarning("CreateDBFromScripts - " + sDBName + " not created because it already exists on server " + sSQLServer);
                            }
                        }
                    }
                }
                else
                {
                    MqUtilsNET.MqEventLog.LogWarning("Unable to create DB, " + sINIFile + " doesn't exist");
                }
                return bRetVal;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs each *.sql file in sFolder and skips empty files. With bRunSingleLine false a file
        /// is one batch; otherwise it is cut at each "INSERT [dbo]." so every insert runs alone.
        /// All pieces are attempted after a failure, and the result is false if any failed.
        /// </summary>
        private Boolean ExecuteSQLFiles(String sFolder, CMqSQLServer oSQLSvr, Boolean bRunSingleLine)
        {
            try
            {
                Boolean bAllOK = true;
                string[] aSQLFiles = Directory.GetFiles(sFolder, "*.sql");
                foreach (String sSQLFile in aSQLFiles)
                {
                    String sSQL = File.ReadAllText(sSQLFile);
                    // iStart is one past the start of the current piece, so Substring(iStart - 1,
                    // ...) begins at the piece. A value of 0 or less ends the loop.
                    int iStart = 1;
                    int iEnd = 0;
                    String sSingleLine = "";
                    if (sSQL != "")
                    {
                        if (bRunSingleLine)
                        {
                            while (iStart > 0)
                            {
                                // Searching from iStart + 1 skips the INSERT that starts the
                                // current piece. For inserts at 0, 50 and 100, the pieces are
                                // Substring(0, 49), then Substring(49, 50). The next search then
                                // returns -1, so the last piece is Substring(99) and iStart
                                // becomes -1. Text with no INSERT runs whole.
                                iEnd = sSQL.IndexOf("INSERT [dbo].", iStart + 1);
                                if ((iEnd - iStart) > 0)
                                    sSingleLine = sSQL.Substring(iStart - 1, iEnd - iStart);
                                else
                                    sSingleLine = sSQL.Substring(iStart - 1);
                                // ExecuteSQL is called first so later pieces still run after a
                                // failure.
                                bAllOK = ExecuteSQL(sSingleLine, oSQLSvr) && bAllOK;
                                iStart = iEnd;
                            }
                        }
                        else
                        {
                            bAllOK = ExecuteSQL(sSQL, oSQLSvr) && bAllOK;
                        }

                    }
                }
                return bAllOK;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// An empty string counts as success without a call. A false return or an exception is
        /// logged with the SQL text and gives false.
        /// </summary>
        private Boolean ExecuteSQL(String sSQL, CMqSQLServer oSQLSvr)
        {
            try
            {
                Boolean bAllOK = true;
                if (sSQL != "")
                {
                    try
                    {
                        Boolean bSuccess = false;
                        int iRetVal = 0;
                        int iRetValCount = 0;
                        if (oSQLSvr.RunStoredProcedureNoResults(ref sSQL, ref bSuccess, ref iRetVal, ref iRetValCount) == false)
                        {
                            MqUtilsNET.MqEventLog.LogWarning("VNDBScripter.ExecuteSQLFiles - failed with " + sSQL);
                            bAllOK = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        MqUtilsNET.MqEventLog.LogError(ex);
                        MqUtilsNET.MqEventLog.LogWarning("VNDBScripter.ExecuteSQLFiles - failed with " + sSQL);
                        bAllOK = false;
                    }
                }

                return bAllOK;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Decrypts resource string 399 as the application user's password. If loading or
        /// decrypting throws, the error is logged and the default is returned.
        /// </summary>
        private String CEN_PASSWORD()
        {
            String sRetVal = "<default-password>";//default

            try
            {
                MqCenSharedRes.CMqCenSharedRes resDLL = new CMqCenSharedRes();
                IMqCenSharedRes resInt = (IMqCenSharedRes)resDLL;
                sRetVal = MqCenUtilsNET.MqCenUtils.Decrypt(resInt.GetResString(399, 0, 0, Type.Missing));
                return sRetVal;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return sRetVal;
            }
        }
    }
}
