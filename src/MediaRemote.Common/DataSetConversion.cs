/*
 * Builds a new DataSet from an XML string by reading it through a StringReader; ReadXml throws on
 * malformed XML.
 */
using System.Data;
using System.IO;

namespace MediaRemote.Common
{
    public class DataSetConversion
    {
        public static DataSet ParseFromString(string xml) 
        {
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(new StringReader(xml));
            return dataSet;
        }
    }
}
