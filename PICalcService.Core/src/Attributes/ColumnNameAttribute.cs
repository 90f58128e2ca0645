/*
 * Property attribute carrying a column name; Inherited = false keeps overriding properties from
 * reporting it.
 */
using System;
namespace PICalcService.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class ColumnNameAttribute : Attribute
    {
        public string Name { get; set; }
        public ColumnNameAttribute(string name) => Name = name;
    }
}
