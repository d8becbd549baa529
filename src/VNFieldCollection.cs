/*
 * Wraps a CMqFieldCollection and finds a field by GID with a linear scan. It returns the first
 * field whose GID equals sGID, or null when none matches.
 */
using System;
using MqDBTools404;

namespace VNDBUtils
{
    public class VNFieldCollection
    {
        CMqFieldCollection m_mqFieldCol;

        public VNFieldCollection(CMqFieldCollection oMqFieldCol)
        {
            m_mqFieldCol = oMqFieldCol;
        }

        public CMqFieldCollection MqFields
        {
            get { return m_mqFieldCol; }
        }

        public CMqField GetFieldByGID(String sGID)
        {
            foreach (CMqField oField in m_mqFieldCol)
            {
                if (oField.GID == sGID)
                    return oField;
            }
            return null;
        }
    }
}
