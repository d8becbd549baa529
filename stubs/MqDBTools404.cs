// Stand-in for the maker's MqDBTools404 data-store model, which can't be had here: plain classes that the caller fills.
using System;
using System.Collections.Generic;

namespace MqDBTools404
{
    public enum cenDataStoreType
    {
        cenRecords,
        cenUsers
    }

    public class CMqDataStore
    {
        private String m_sConnectionString;

        public CMqDataStore(String sConnectionString, cenDataStoreType eDataStoreType)
        {
            m_sConnectionString = sConnectionString;
            DataStoreType = eDataStoreType;
        }

        public cenDataStoreType DataStoreType { get; }

        public String ConnectionString()
        {
            return m_sConnectionString;
        }
    }

    public class CMqField
    {
        public int FieldID { get; set; }
        public String GID { get; set; }
    }

    public class CMqFieldCollection : List<CMqField>
    {
    }
}
