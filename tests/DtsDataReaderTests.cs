/*
 * Tests VNDtsDataReader against a one-row DataTable made in memory. The reader knows three fields
 * by GID, and CMqSQLFieldCol maps only fields 1 and 2 to columns. xUnit builds a new instance for
 * each test, so SetItem's write never reaches the GetItem test.
 */
using System;
using System.Data;
using MqDBTools404;
using MqSQL10;
using Xunit;

namespace VNDBUtils.Tests
{
    public class DtsDataReaderTests
    {
        // fields 1 and 2 have columns in the row, field 3 has none
        private VNDtsDataReader m_oReader = new VNDtsDataReader(
            new VNFieldCollection(new CMqFieldCollection { new CMqField { FieldID = 1, GID = "G1" }, new CMqField { FieldID = 2, GID = "G2" }, new CMqField { FieldID = 3, GID = "G3" } }),
            new CMqSQLFieldCol { { 1, "Name" }, { 2, "Amount" } });
        private DataRow m_oRow;

        public DtsDataReaderTests()
        {
            DataTable oTable = new DataTable();
            oTable.Columns.Add("Name");
            oTable.Columns.Add("Amount", typeof(decimal));
            // The row holds Name "Alice" and Amount 10.5, which field IDs 1 and 2 reach by their
            // column names.
            m_oRow = oTable.Rows.Add("Alice", 10.5m);
        }

        [Fact]
        public void GetItem_ReadsByGIDOrID_AndNullForAnUnknownGIDOrAFieldWithoutColumn()
        {
            Assert.Equal("Alice", m_oReader.GetItem("G1", m_oRow));
            Assert.Equal(10.5m, m_oReader.GetItem("G2", m_oRow));
            Assert.Equal("Alice", m_oReader.GetItem(1, m_oRow));
            Assert.Equal(10.5m, m_oReader.GetItem(2, m_oRow));
            Assert.Null(m_oReader.GetItem("Unknown", m_oRow));
            Assert.Null(m_oReader.GetItem("G3", m_oRow));
        }

        [Fact]
        public void SetItem_WritesByGID_AndIsFalseForAnUnknownGID()
        {
            Assert.True(m_oReader.SetItem("G2", m_oRow, 20m));
            Assert.Equal(20m, m_oRow["Amount"]);
            Assert.False(m_oReader.SetItem("Unknown", m_oRow, 30m));
            // A failed SetItem leaves the row as it was, with Amount still 20.
            Assert.Equal(new Object[] { "Alice", 20m }, m_oRow.ItemArray);
        }
    }
}
