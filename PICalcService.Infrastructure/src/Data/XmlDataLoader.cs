/*
 * Reads every .xml file in a folder into one DataSet, merging same-named tables, and returns those
 * tables by name.
 */
using System.Data;
using System.IO;

namespace PICalcService.Infrastructure.Data
{
    public class XmlDataLoader
    {
        private readonly DataSet _dataSet;

        public XmlDataLoader(string path)
        {
            _dataSet = new DataSet();

            // Only the top folder is searched, not subfolders.
            var files = Directory.GetFiles(path, "*.xml");

            foreach (var file in files)
            {
                var fileSet = new DataSet();
                fileSet.ReadXml(file);
                _dataSet.Merge(fileSet);
            }
        }

        public DataTable GetDataTable(string tableName)
        {
            // Returns null when no loaded file defined this table.
            return _dataSet.Tables[tableName];
        }

        public static readonly object LockObject = new object();
    }
}
