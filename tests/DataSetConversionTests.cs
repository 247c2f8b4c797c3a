/*
 * Checks that DataSetConversion.ParseFromString turns the service's XML answer into a DataSet.
 * Each repeated Table1 element becomes a row of the table of that name, and each of its child
 * elements becomes a column.
 */
using System.Data;
using MediaRemote.Common;
using Xunit;

namespace MediaRemote.Client.Tests
{
    public class DataSetConversionTests
    {
        [Fact]
        public void ParseFromStringReadsTheServiceAnswerAsTableRows()
        {
            DataSet dataSet = DataSetConversion.ParseFromString(
                "<NewDataSet><Table1><Name>a.mp3</Name><Value>0</Value></Table1><Table1><Name>b.mp3</Name><Value>1</Value></Table1></NewDataSet>");

            DataTable table = dataSet.Tables["Table1"];
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("a.mp3", table.Rows[0]["Name"]);
            // Rows[...] gives an object, so this passes only if the value reads back as the string
            // "0" and not as a number.
            Assert.Equal("0", table.Rows[0]["Value"]);
            Assert.Equal("b.mp3", table.Rows[1]["Name"]);
            Assert.Equal("1", table.Rows[1]["Value"]);
        }
    }
}
