/*
 * Loads settings into an IPowerSupplyConfigurator either from a device part number or from a named
 * saved configuration. It can also save the configurator under a name, list the saved names, or
 * check whether one exists.
 */
using System.Collections.Generic;
using Quint4Configurator.Constants;
using Quint4Configurator.Model;
using Quint4Configurator.Tools;

namespace Quint4Configurator.Services
{
    public interface IConfigurationManager
    {
        void LoadDeviceConfiguration(string partNumber, IPowerSupplyConfigurator configurator);
        void LoadExistingConfiguration(string configurationName, IPowerSupplyConfigurator configurator);
        void SaveConfiguration(string configurationName, IPowerSupplyConfigurator configurator);

        IList<string> GetAllConfigurations();
        bool ExistsConfiguration(string configurationName);
    }
}
