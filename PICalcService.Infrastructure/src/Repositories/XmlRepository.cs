using PICalcService.Core.Attributes;
using PICalcService.Core.Interfaces;
using PICalcService.Infrastructure.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PICalcService.Infrastructure.Repositories
{
    public class XmlRepository<T> : IRepository<T> where T : class, new()
    {
        private readonly List<T> _data;

        public XmlRepository(XmlDataLoader loader)
        {
            string tableName = GetTableName();

            try
            {
                // A missing table or a row that fails conversion throws here; the error is logged
                // with the table's name and thrown on.
                _data = LoadData(loader.GetDataTable(tableName));
            }
            catch (Exception ex)
            {
                File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "App_Data\\logErrors.txt", Environment.NewLine + Environment.NewLine + "Message: " + ex.Message + Environment.NewLine + "Stack: " + ex.StackTrace + Environment.NewLine + "TableName: " + tableName + Environment.NewLine);
                throw;
            }
        }

        public IEnumerable<T> GetAll()
        {
            return _data;
        }

        private string GetTableName()
        {
            var attr = typeof(T).GetCustomAttribute<TableNameAttribute>();
            // Without the attribute, the table must be named exactly like the record class.
            return attr != null ? attr.Name : typeof(T).Name;
        }

        private List<T> LoadData(DataTable table)
        {
            return table.AsEnumerable().Select(Deserialize).ToList();
        }

        private T Deserialize(DataRow row)
        {
            var item = new T();

            foreach (var prop in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var ignoreAttr = prop.GetCustomAttribute<IgnoreFromXmlAttribute>();
                
                if (ignoreAttr != null)
                {
                    // An ignored property always gets the attribute's default, even when a column
                    // of the same name exists.
                    prop.SetValue(item, ignoreAttr.DefaultValue);
                    continue;
                }

                var columnName = GetColumnName(prop);

                // A missing column or a null cell leaves the property at whatever new T() set.
                if (!row.Table.Columns.Contains(columnName)) continue;

                var value = row[columnName];

                if (value == DBNull.Value) continue;

                // Conversion uses the current culture; text that cannot convert, such as "abc" to
                // int, throws and aborts loading of every row. A nullable property takes its
                // underlying type, and an enum is parsed from its name or number.
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                prop.SetValue(item, type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type));
            }

            return item;
        }

        private string GetColumnName(PropertyInfo property)
        {
            var attr = property.GetCustomAttribute<ColumnNameAttribute>();
            return attr != null ? attr.Name : property.Name;
        }
    }
}
