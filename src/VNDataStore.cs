/*
 * Wraps a CMqDataStore and runs SQL over OLE DB with its connection string. Each query opens its
 * own connection and closes and disposes it in a finally block, so none stays open between calls.
 * MainDataTable picks the table name from the store type.
 */
using System;
using MqDBTools404;
using System.Data.OleDb;
using System.Data;

namespace VNDBUtils
{
    public class VNDataStore
    {
        private CMqDataStore m_oMQDataStore;

        public CMqDataStore MQDataStore
        {
            get { return m_oMQDataStore; }
        }

        public VNDataStore(CMqDataStore oMQDataStore)
        {
            m_oMQDataStore = oMQDataStore;
        }

        /// <summary>
        /// Returns the first column of the first row. Errors from opening or running reach the
        /// caller after the connection is closed.
        /// </summary>
        public object ExecuteScalar(string SQLQuery)
        {
            OleDbConnection Conn = new OleDbConnection(m_oMQDataStore.ConnectionString());
            try
            {
                MqUtilsNET.MqEventLog.LogInformation("DB connection open", MqUtilsNET.MqEventLog.EventLogLevel.OnAll);
                Conn.Open();
                OleDbCommand oCmd = new OleDbCommand(SQLQuery, Conn);
                return oCmd.ExecuteScalar();
            }
            finally
            {
                MqUtilsNET.MqEventLog.LogInformation("DB connection closed", MqUtilsNET.MqEventLog.EventLogLevel.OnAll);
                Conn.Close();
                Conn.Dispose();
            }
        }

        /// <summary>
        /// Fills a new DataSet with the query's results. Errors reach the caller after the
        /// connection is closed.
        /// </summary>
        public DataSet ExecuteQuery(string SQLQuery)
        {
            OleDbConnection Conn = new OleDbConnection(m_oMQDataStore.ConnectionString());
            OleDbDataAdapter VEDataAdapter = new OleDbDataAdapter(SQLQuery, Conn);
            DataSet VEDataSet = new DataSet();

            try
            {
                MqUtilsNET.MqEventLog.LogInformation("DB connection open", MqUtilsNET.MqEventLog.EventLogLevel.OnAll);
                Conn.Open();
                VEDataAdapter.Fill(VEDataSet);
            }
            finally
            {
                MqUtilsNET.MqEventLog.LogInformation("DB connection closed", MqUtilsNET.MqEventLog.EventLogLevel.OnAll);
                Conn.Close();
                Conn.Dispose();
            }

            Conn.Close();

            return VEDataSet;
        }

        public String MainDataTable
        {
            get
            {
                // Stores of type cenUsers use tblUser, and every other type uses tblDts.
                string sMainTable = "tblDts";
                if (m_oMQDataStore.DataStoreType == cenDataStoreType.cenUsers)
                    sMainTable = "tblUser";
                return sMainTable;
            }
        }
    }
}
