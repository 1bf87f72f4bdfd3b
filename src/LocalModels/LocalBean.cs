using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace LocalModels
{
    /// <summary>
    /// 本地模型基类: a design-table row; its public fields are filled from the row's attributes.
    /// </summary>
    public class LocalBean
    {
        /// <summary>
        /// Set each attribute of the row element to the public field of the same name.
        /// An empty value keeps the field's default.
        /// </summary>
        public void Fill(XmlElement row)
        {
            Type beanType = GetType();
            foreach (XmlAttribute attr in row.Attributes)
            {
                FieldInfo field = beanType.GetField(attr.Name, BindingFlags.Public | BindingFlags.Instance);
                if (field == null || attr.Value.Length == 0)
                {
                    continue;
                }
                field.SetValue(this, Convert.ChangeType(attr.Value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }
    }
}
