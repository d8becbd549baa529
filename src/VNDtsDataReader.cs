/*
 * Reads and writes DataRow values by field GID or field ID. The VNFieldCollection resolves a GID
 * to a CMqField, and the CMqSQLFieldCol maps its FieldID to a row column name. Both lookups must
 * succeed before the row is touched. Errors are logged and reported as null or false.
 */
using System;
using MqDBTools404;
using MqSQL10;
using System.Data;

namespace VNDBUtils
{
    public partial class VNDtsDataReader
    {
        private VNFieldCollection m_oFlds;
        private CMqSQLFieldCol m_oSQLFlds;

        public VNDtsDataReader(VNFieldCollection oFlds, CMqSQLFieldCol oSQLFlds)
        {
            m_oFlds = oFlds;
            m_oSQLFlds = oSQLFlds;
        }

        /// <summary>
        /// Returns null when the GID is unknown, the field ID has no column, or reading the row
        /// throws.
        /// </summary>
        public Object GetItem(String sFieldGID, System.Data.DataRow oRow)
        {
            try
            {
                Object oValue = null;

                CMqField field = m_oFlds.GetFieldByGID(sFieldGID);

                if (field != null)
                {
                    oValue = GetItem(field.FieldID, oRow);
                }

                return oValue;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return null;
            }
        }
        public Object GetItem(int iFldID, DataRow oRow)
        {
            try
            {
                Object oValue = null;
                String sColumn = GetRowColumnName(iFldID);
                if (sColumn != null)
                {
                    oValue = oRow[sColumn];
                }
                return oValue;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns true only when the value was written. An unknown GID or field ID gives false,
        /// and a failed write, such as a column the row lacks, is logged and gives false.
        /// </summary>
        public Boolean SetItem(String sFieldGID, DataRow oRow, Object value)
        {
            try
            {
                Boolean bSuccess = false;

                CMqField field = m_oFlds.GetFieldByGID(sFieldGID);

                if (field != null)
                {
                    String sColumn = GetRowColumnName(field.FieldID);
                    if (sColumn != null)
                    {
                        oRow[sColumn] = value;
                        bSuccess = true;
                    }
                }

                return bSuccess;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return false;
            }
        }

        private String GetRowColumnName(int iFldID)
        {
            try
            {
                String sColumn = null;
                // TryGetValue leaves sColumn null when the ID has no entry, which callers treat as
                // not found.
                m_oSQLFlds.TryGetValue(iFldID, out sColumn);
                return sColumn;
            }
            catch (Exception ex)
            {
                MqUtilsNET.MqEventLog.LogError(ex);
                return null;
            }
        }
    }
}
