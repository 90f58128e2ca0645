/*
 * Class attribute carrying a table name; Inherited = false keeps derived classes from reporting
 * it.
 */
using System;
namespace PICalcService.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TableNameAttribute : Attribute
    {
        public string Name { get; set; }
        public TableNameAttribute(string name) => Name = name;
    }
}
