/*
 * XML names for a saved configuration: a Parameters element of Parameter entries, each with a name
 * and a value, plus a PartNumber attribute.
 */
namespace Quint4Configurator.Constants
{
    public static class XmlPowerSupplyConfigurationConstants
    {
        public const string Parameters = "Parameters";
        public const string Parameter = "Parameter";
        public const string ParameterName = "Parameter_Name";
        public const string ParameterValue = "Parameter_Value";

        public const string PartNumberAttribute = "PartNumber";  
    }
}
