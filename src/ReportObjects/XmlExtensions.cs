using System;
using System.Xml;

namespace Imaging.Reports.ReportObjects
{
    public static class XmlExtensions
    {
        /// <summary>
        /// Sets an attribute to a float value. Compensates decimal seperator according to current system settings
        /// </summary>
        public static void SetFloatAttribute(this XmlElement elem, string attribute, float value)
        {
            elem.SetAttribute(attribute, value.ToString().Replace(',', '.'));
        }

        /// <summary>
        /// Obtains an float attribute value. Corrects decimal seperator to match system settings
        /// </summary>
        public static float GetFloatAttribute(this XmlElement elem, string attribute)
        {
            // Missing or unparseable values give 0 and never throw.
            float result = 0f;
            float.TryParse(
                elem.GetAttribute(attribute)
                .Replace(',', '.')
                .Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out result);
            return result;
        }

        /// <summary>
        /// Get Int-attributevalue
        /// </summary>
        public static int GetIntAttribute(this XmlElement elem, string attribute)
        {
            int result = 0;
            int.TryParse(elem.GetAttribute(attribute), out result);
            return result;
        }
    }
}
