/*
 * Parses an XML device description into a DeviceDescription. The root element must be named
 * Device. Its Type and Description_File children give Type and PartNumber, and the Phase, Voltage
 * and Current children of an optional Characteristics element give the remaining properties.
 */
using System;
using System.Xml.Linq;
using MvvmCross.Platform.Platform;
using Quint4Configurator.Tools;
namespace Quint4Configurator.Model {
    public class DeviceDescription {
        #region properties

        public string Type { get; set; }
        public string Phase { get; set; }
        public string Voltage { get; set; }
        public string Current { get; set; }
        public string PartNumber { get; set; }

        #endregion

        /// <summary>
        /// Null or empty input is rejected with ArgumentException before any parsing takes place.
        /// </summary>
        public static DeviceDescription Deserialize(string serialization) {
            if (string.IsNullOrEmpty(serialization)) {
                throw new ArgumentException("serialization");
            }
            var xmlDocument = XmlUtils.CreateXmlDocument(serialization);
            // string.Equals is ordinal and case-sensitive here, so a root named device or DEVICE
            // is rejected.
            if (string.Equals(xmlDocument.Root.Name.LocalName, "Device")) {
                XElement elemDevice = xmlDocument.Root;

                var dDetails = new DeviceDescription();
                dDetails.Type = XmlUtils.FindXmlElementValue(elemDevice.Element("Type"));
                // The part number comes from the Description_File element.
                dDetails.PartNumber = XmlUtils.FindXmlElementValue(elemDevice.Element("Description_File"));
                // Get characteristics
                XElement elemCharacteristics = elemDevice.Element("Characteristics");
                // Characteristics is optional; when it is absent, Phase, Voltage and Current stay
                // null.
                if (elemCharacteristics!=null) {
                    dDetails.Phase = XmlUtils.FindXmlElementValue(elemCharacteristics.Element("Phase"));
                    dDetails.Voltage = XmlUtils.FindXmlElementValue(elemCharacteristics.Element("Voltage"));
                    dDetails.Current = XmlUtils.FindXmlElementValue(elemCharacteristics.Element("Current"));
                }
                return dDetails;
            }
            // Any other root element is logged as a warning and then rejected with
            // DeviceDescriptionException.
            MvxTrace.Trace(MvxTraceLevel.Warning, "[" + typeof(DeviceDescription).FullName + "] Impossible to retrieve the list of devices. Unexpected root element from devices file: " + xmlDocument.Root.Name.LocalName);
            throw new DeviceDescriptionException(DeviceDescriptionErrorCode.NotValidDescription);
        }
    }
}
