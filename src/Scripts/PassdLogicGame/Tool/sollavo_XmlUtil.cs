/*
 * Converts between objects and XML text with XmlSerializer. Serializer writes an object of the
 * given type to a string, and the Deserialize overloads rebuild an object from an XmlElement,
 * XmlNode, string or Stream. The XmlElement and string overloads return null on any exception,
 * while the XmlNode and Stream overloads let exceptions reach the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Galdalin.Util
{
    /// <summary>
    /// XML與類轉換的類
    /// </summary>
    public class sollavo_XmlUtil
    {
        #region  類 轉 xml
        /// <summary>
        /// 將類序列化xml
        /// </summary>
        /// <param name="type">object的類型</param>
        /// <param name="obj">類物件</param>
        /// <returns></returns>
        public static String Serializer(System.Type type, Object obj)
        {
            MemoryStream Stream = new MemoryStream();
            XmlSerializer xml = new XmlSerializer(type);
            try
            {
                //序列化物件
                xml.Serialize(Stream, obj);
            }
            catch (InvalidOperationException)
            {
                // Serialization errors reach the caller as the original InvalidOperationException
                // with its stack intact.
                throw;
            }
            // Writing leaves the stream at its end, so it must be rewound here or ReadToEnd would
            // return an empty string.
            Stream.Position = 0;
            StreamReader sr = new StreamReader(Stream);
            String str = sr.ReadToEnd();

            sr.Dispose();
            Stream.Dispose();

            return str;
        }
        #endregion
        #region xml 轉 類
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="type">object的類型</param>
        /// <param name="xml">xml字串</param>
        public static Object Deserialize(System.Type type, XmlElement xml)
        {
            try
            {
                // OuterXml includes the element's own tag, so that tag must be the root element
                // the serializer for type expects.
                using (StringReader sr = new StringReader(xml.OuterXml))
                {
                    XmlSerializer xmldes = new XmlSerializer(type);
                    return xmldes.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                // A null result covers both malformed XML and a type mismatch, so callers cannot
                // tell the two apart from the return value.
                return null;
            }
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="type">object的類型</param>
        /// <param name="xml">xml字串</param>
        public static Object Deserialize(System.Type type, XmlNode xml)
        {
            // Unlike the XmlElement overload, any parse or mismatch error here is thrown rather
            // than turned into null.
            using (StringReader sr = new StringReader(xml.OuterXml))
            {
                XmlSerializer xmldes = new XmlSerializer(type);
                return xmldes.Deserialize(sr);
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="type">object的類型</param>
        /// <param name="xml">xml字串</param>
        public static Object Deserialize(System.Type type, string xml)
        {
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer xmldes = new XmlSerializer(type);
                    return xmldes.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="type">object的類型</param>
        /// <param name="stream">Stream</param>
        public static Object Deserialize(System.Type type, Stream stream)
        {
            XmlSerializer xmldes = new XmlSerializer(type);
            // The stream is read from its current position and is not closed here, so the caller
            // keeps ownership of it.
            return xmldes.Deserialize(stream);
        }

        #endregion
    }
}
