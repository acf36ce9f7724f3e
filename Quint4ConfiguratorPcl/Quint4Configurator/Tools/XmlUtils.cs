/*
 * XML helpers for parsing a string into an XDocument, building an element with optional text, and
 * reading element or attribute values. Parse failures are wrapped in ArgumentException with the
 * original XmlException as the inner exception.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using MvvmCross.Platform.Platform;

namespace Quint4Configurator.Tools
{
    public static class XmlUtils
    {
        public static XDocument CreateXmlDocument(string input)
        {
            try
            {
                // Only XmlException is caught; a null input reaches the caller as
                // XDocument.Parse's own exception.
                return XDocument.Parse(input);
            }
            catch (XmlException exception)
            {
                MvxTrace.Error("The input XML is not well-formed", input);
                throw new ArgumentException("The input XML is not well-formed", nameof(input), exception);
            }
        }

        public static XElement CreateXmlElement(string elementName, string elementValue)
        {
            var newElement = new XElement(elementName);
            // A null value leaves the element with no content.
            if (elementValue != null)
            {
                newElement.Value = elementValue;
            }

            return newElement;
        }

        /// <summary>
        /// A null element or attribute yields null instead of throwing.
        /// </summary>
        public static string FindXmlElementValue(XElement xmlElement)
        {
            return xmlElement?.Value;
        }

        public static string FindXmlAttributeValue(XAttribute xmlAttribute)
        {
            return xmlAttribute?.Value;
        }
    }
}
