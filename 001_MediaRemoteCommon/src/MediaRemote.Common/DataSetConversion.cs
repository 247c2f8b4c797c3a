using System.Data;

namespace MediaRemote.Common
{
    public class DataSetConversion
    {
        public static DataSet ParseFromString(string xml) 
        {
            return null;
        }
    }
}
