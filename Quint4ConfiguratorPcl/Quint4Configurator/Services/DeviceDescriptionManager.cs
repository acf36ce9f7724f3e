/*
 * Reads the device index XML from the embedded resources and turns each child element of its root
 * into a DeviceDescription. Looking up a single device by part number reloads and reparses the
 * whole index on every call.
 */
using MvvmCross.Platform.Platform;
using Quint4Configurator.Model;
using Quint4Configurator.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Quint4Configurator.Services
{
    public class DeviceDescriptionManager : IDeviceDescriptionManager
    {
        private const string DEVICE_INDEX_FILENAME = "Device_index.xml";
        private IFileHelper fileHelper;

        public DeviceDescriptionManager(IFileHelper fileHelper)
        {
            this.fileHelper = fileHelper;
        }

        public IList<DeviceDescription> GetAllDeviceDescriptions()
        {
            // XmlUtils.CreateXmlDocument throws ArgumentException when the index text is not
            // well-formed.
            return Deserialize(
                XmlUtils.CreateXmlDocument(
                    fileHelper.Load(Location.Resources,DEVICE_INDEX_FILENAME)).Root.Elements());
        }

        private static List<DeviceDescription> Deserialize(IEnumerable<XElement> xmlDevices)
        {
            var retVal = new List<DeviceDescription>();
            foreach (XElement xmlDevice in xmlDevices)
            {
                // Each element is turned back into compact XML text for
                // DeviceDescription.Deserialize, and the list keeps document order.
                DeviceDescription deviceDescription = DeviceDescription.Deserialize(xmlDevice.ToString(SaveOptions.DisableFormatting));
                retVal.Add(deviceDescription);
            }
            return retVal;
        }

        public DeviceDescription GetDeviceDescription(string partNumber)
        {
            // Null and empty part numbers are rejected, but whitespace is allowed through.
            if (string.IsNullOrEmpty(partNumber))
            {
                throw new ArgumentException("The input parameter cannot be null.", "partNumber");
            }

            // Matching is ordinal and case-sensitive, and SingleOrDefault throws
            // InvalidOperationException if the index holds the same part number twice.
            DeviceDescription retVal = GetAllDeviceDescriptions().SingleOrDefault(d => string.Equals(d.PartNumber, partNumber));
            if (retVal != null)
            {
                return retVal;
            }
            MvxTrace.Error("The device description whose partNumber is {0} cannot be found", partNumber);
            throw new DeviceDescriptionException(DeviceDescriptionErrorCode.DeviceDescriptionNotFound);
        }
    }
}
