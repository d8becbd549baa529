// Stand-in for the maker's MqSQL10 library, which can't be had here. CMqSQLServer runs the given SQL through
// MySqlConnector on the MariaDB server that stands in for SQL Server (stubs/mariadb.sh); CMqSQLFieldCol is
// a plain collection, filled by the caller, of the name of each field's SQL column by field ID.
using System;
using System.Collections.Generic;
using MySqlConnector;

namespace MqSQL10
{
    public class CMqSQLServer
    {
        private MySqlConnection m_oConn;

        public Boolean LogInSA(ref String sMsg, ref String sServer, ref Boolean bLogInSA)
        {
            return Open(new MySqlConnectionStringBuilder { Server = sServer, UserID = "sa" });
        }

        public Boolean LogIn(ref String sUser, ref String sPassword, ref String sDB, ref String sServer)
        {
            return Open(new MySqlConnectionStringBuilder { Server = sServer, UserID = sUser, Password = sPassword, Database = sDB });
        }

        public Object RunStoredProcedureOneResult(ref String sSQL, ref String sMsg)
        {
            using (MySqlCommand oCmd = Command(sSQL))
            {
                return Convert.ToInt32(oCmd.ExecuteScalar());
            }
        }

        public Boolean RunStoredProcedureNoResults(ref String sSQL, ref Boolean bDone, ref int lRetVal, ref int lRetValCount)
        {
            using (MySqlCommand oCmd = Command(sSQL))
            {
                oCmd.ExecuteNonQuery();
                return true;
            }
        }

        private Boolean Open(MySqlConnectionStringBuilder oConnString)
        {
            m_oConn?.Dispose();
            m_oConn = new MySqlConnection(oConnString.ConnectionString);
            m_oConn.Open();
            return true;
        }

        // SQL Server's default schema [dbo] is the database logged in to here
        private MySqlCommand Command(String sSQL)
        {
            return new MySqlCommand(sSQL.Replace("[dbo].", ""), m_oConn);
        }
    }

    public class CMqSQLFieldCol : Dictionary<int, String>
    {
    }
}
