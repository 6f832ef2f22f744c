/*
 * Writes any object to an XML file and reads one back, using XmlSerializer for the given runtime
 * type.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Imaging.Reports.ImageUtil{
    public class XmlUtility
    {

        /// <summary>
        /// Serialize to XML
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileName"></param>
        public static void Serialize(Object data, String fileName)
        {
            // Uses the runtime type, so members of a derived type are written too.
            Type objectType = data.GetType();
            XmlSerializer serializer = new XmlSerializer(objectType);

            // Opening the writer on a file name creates or overwrites that file, encoded as UTF-8.
            XmlTextWriter writer = new
            XmlTextWriter(fileName, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            serializer.Serialize(writer, data);
            writer.Close();
        }
        /// <summary>
        /// Deserialize the XML
        /// </summary>
        /// <returns>Object containing deserialized XML</returns>
        public static Object Deserialize(Type type, String fileName)
        {
            XmlSerializer serial = new XmlSerializer(type);
            XmlTextReader reader = new XmlTextReader(fileName);
            // With no resolver, external resources such as DTDs are not fetched while reading.
            reader.XmlResolver = null;
            Object returnObject = serial.Deserialize(reader);
            reader.Close();
            return returnObject;
        }
    }

}
