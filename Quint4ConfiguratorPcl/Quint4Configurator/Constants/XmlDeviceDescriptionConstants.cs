/*
 * Element names for a device-description XML index: a Device_Descriptions root holding Device
 * entries with type, characteristics, phase, voltage and current fields.
 */
namespace Quint4Configurator.Constants
{
    public static class XmlDeviceDescriptionConstants
    {
        public const string DD_INDEX_ROOT = "Device_Descriptions";
        public const string DD_INDEX_DEVICE_ROOT = "Device";
        public const string DD_INDEX_DEVICE_TYPE = "Type";
        public const string DD_INDEX_DEVICE_CHARACTERISTICS = "Characteristics";
        public const string DD_INDEX_DEVICE_PHASE = "Phase";
        public const string DD_INDEX_DEVICE_VOLTAGE = "Voltage";
        public const string DD_INDEX_DEVICE_CURRENT = "Current";
        /// <summary>
        /// Despite the PARTNUMBER constant name, the element name is Description_File.
        /// </summary>
        public const string DD_INDEX_DEVICE_PARTNUMBER = "Description_File";
    }
}
