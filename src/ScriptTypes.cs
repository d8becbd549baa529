/*
 * Defines fixed integer codes for field data types and for table relationship kinds. In the
 * relationship kinds, the main table is -1 and the other kinds are 1 to 3.
 */
using System;

namespace VNDBUtils
{
    public enum DataType
    {
        Boolean = 1,
        Currency = 5,
        Date = 8,
        Text = 10,
        Memo = 12,
        Time = 101,
        Number = 102,
        SingleChoice = 103,
        MultiChoice = 104,
        SCC = 105,
        RelatedRecord = 106,
        DateTime = 109,
        SubRecordLink = 110,
        Password = 115,
        HTML = 120,
        SQLRowVersion = 121
    }
    public enum TableRelationshipType
    {
        RelationshipTypeMainTable = -1,
        RelationshipType1_1Table = 1,
        RelationshipType1_MTable = 2,
        RelationshipTypeM_MTable = 3
    }
}
