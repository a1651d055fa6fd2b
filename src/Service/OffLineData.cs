/*
 * Reads offline XML tables out of a separate resource assembly and maps each element to a DTO by
 * reflection. Elements returns the element list, ToDto copies attributes into same-named
 * properties, and Load chains the two for each element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace DordaTia.CodeAssistant.Service
{
    /// <summary>
    /// 离线数据：DordaTia.CodeAssistant.OffLine.dll 中 asserts 下的 XML，根 Body 下每个元素一条，
    /// 字段是与 DTO 属性同名的特性
    /// </summary>
    internal static class OffLineData
    {
        public static List<XmlElement> Elements(string name)
        {
            Assembly offLineAssembly = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory
                              + "DordaTia.CodeAssistant.OffLine.dll");
            using (Stream ms = (Stream)new ResourceManager(offLineAssembly.GetName().Name + ".g", offLineAssembly).GetObject(name))
            using (XmlReader reader = XmlReader.Create(ms, new XmlReaderSettings { IgnoreComments = true }))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                return doc.SelectSingleNode("Body").ChildNodes.Cast<XmlElement>().ToList();
            }
        }

        public static T ToDto<T>(XmlElement element) where T : new()
        {
            T dto = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.CanWrite && element.HasAttribute(property.Name))
                {
                    // Text is converted to the property type, so "3" becomes 3 for an int Id.
                    // Unparsable text throws, and properties without an attribute keep their
                    // defaults.
                    property.SetValue(dto, Convert.ChangeType(element.GetAttribute(property.Name), property.PropertyType));
                }
            }
            return dto;
        }

        public static List<T> Load<T>(string name) where T : new()
        {
            return Elements(name).Select(ToDto<T>).ToList();
        }
    }
}
