/*
 * Property attribute carrying an optional default value, which is null when omitted; overriding
 * properties do not inherit it.
 */
using System;

namespace PICalcService.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class IgnoreFromXmlAttribute : Attribute
    {
        public object DefaultValue { get; }
        public IgnoreFromXmlAttribute(object defaultValue = null)
        {
            DefaultValue = defaultValue;
        }
    }
}
