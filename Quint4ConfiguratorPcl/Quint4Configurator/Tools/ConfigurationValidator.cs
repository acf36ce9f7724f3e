/*
 * Static argument checks called at the start of ConfigurationManager's public methods. They throw
 * ArgumentException for a null or empty name or part number and ArgumentNullException for a null
 * configurator. Names made only of whitespace pass.
 */
using System;
using Quint4Configurator.Model;

namespace Quint4Configurator.Tools
{
    public static class ConfigurationValidator
    {
        public static void ValidateExistsConfiguration(string configurationName)
        {
            if (String.IsNullOrEmpty(configurationName))
            {
                throw new ArgumentException("configurationName");
            }
        }

        /// <summary>
        /// This checks the configurator before the part number, while the other two-argument checks
        /// test the name first. When both arguments are bad, ArgumentNullException wins here.
        /// </summary>
        public static void ValidateLoadDeviceConfiguration(string partNumber, IPowerSupplyConfigurator configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }

            if (String.IsNullOrEmpty(partNumber))
            {
                throw new ArgumentException("The PartNumber cannot be null or empty", "partNumber");
            }
        }

        public static void ValidateLoadUserConfiguration(string configurationName, IPowerSupplyConfigurator configurator)
        {
            if (String.IsNullOrEmpty(configurationName))
            {
                throw new ArgumentException("configurationName");
            }

            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }
        }

        public static void ValidateSaveConfiguration(string configurationName, IPowerSupplyConfigurator configurator)
        {
            if (String.IsNullOrEmpty(configurationName))
            {
                throw new ArgumentException("configurationName");
            }
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }
        }
    }
}
