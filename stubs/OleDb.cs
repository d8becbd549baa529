// Stand-in for System.Data.OleDb, which works on Windows only: each class hands on to MySqlConnector,
// on the MariaDB server that stands in for SQL Server (stubs/mariadb.sh).
using System;
using MySqlConnector;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal MySqlConnection m_oConn;

        public OleDbConnection(String sConnectionString)
        {
            m_oConn = new MySqlConnection(sConnectionString);
        }

        public void Open()
        {
            m_oConn.Open();
        }

        public void Close()
        {
            m_oConn.Close();
        }

        public void Dispose()
        {
            m_oConn.Dispose();
        }
    }

    /// <summary>
    /// Unlike System.Data.OleDb, where OleDbCommand derives from DbCommand and can be disposed,
    /// this stub has no Dispose method.
    /// </summary>
    public class OleDbCommand
    {
        private MySqlCommand m_oCmd;

        public OleDbCommand(String sSQL, OleDbConnection oConn)
        {
            m_oCmd = new MySqlCommand(sSQL, oConn.m_oConn);
        }

        public Object ExecuteScalar()
        {
            return m_oCmd.ExecuteScalar();
        }
    }

    public class OleDbDataAdapter
    {
        private MySqlDataAdapter m_oAdapter;

        public OleDbDataAdapter(String sSQL, OleDbConnection oConn)
        {
            m_oAdapter = new MySqlDataAdapter(sSQL, oConn.m_oConn);
        }

        public int Fill(DataSet oDataSet)
        {
            return m_oAdapter.Fill(oDataSet);
        }
    }
}
