/*
 * Lists, loads and saves power supply configurations through an injected IFileHelper, mapping a
 * configuration name to a file name by appending a fixed extension. The load methods first
 * validate their arguments, then read the text and pass it to the configurator's Deserialize. If
 * the helper returns null, they log an error and throw PowerSupplyConfigurationException with
 * ConfigurationNotFound. Saving goes the other way: the configurator serializes itself and the
 * text is written under the name plus extension. Listing and existence checks both strip the
 * extension from the stored file names.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Platform.Platform;
using Quint4Configurator.Model;
using Quint4Configurator.Tools;

namespace Quint4Configurator.Services
{
    public class ConfigurationManager : IConfigurationManager
    {
        private IFileHelper fileHelper;

        public ConfigurationManager(IFileHelper fileHelper)
        {
            this.fileHelper = fileHelper;
        }

        public IList<string> GetAllConfigurations()
        {
            return RemoveFileExtension(fileHelper.GetList(), FileHelperConstants.ConfigurationFileExtension);
        }

        /// <summary>
        /// Always returns a new list, which is empty when the input is null or empty. File names
        /// that do not end with the extension are skipped. The name is cut at the last occurrence
        /// of the extension, so a file named "a" plus the extension twice yields "a" plus the
        /// extension once.
        /// </summary>
        private static IList<string> RemoveFileExtension(IList<string> configurationFileNames, string fileExtension)
        {
            IList<string> configurationNames = new List<string>();

            if (configurationFileNames != null)
                if (configurationFileNames.Count > 0)
                    foreach (String filename in configurationFileNames)
                        if (filename.EndsWith(fileExtension))

                            configurationNames.Add(
                                filename.Substring(0, filename.LastIndexOf(fileExtension)));
            return configurationNames;
        }

        public void LoadExistingConfiguration(string configurationName, IPowerSupplyConfigurator configurator)
        {
            ConfigurationValidator.ValidateLoadUserConfiguration(configurationName, configurator);

            // User configurations are read from Location.Storage, while device configurations
            // below are read from Location.Resources.
            string content = fileHelper.Load(Location.Storage, configurationName + FileHelperConstants.ConfigurationFileExtension);
            if(content != null)
            {
                configurator.Deserialize(content);
                return;
            }
            MvxTrace.Error("The exisiting configuration {0} cannot be loaded because it cannot be found", configurationName);
            throw new PowerSupplyConfigurationException(ConfigurationErrorCode.ConfigurationNotFound);
            
        }

        public void LoadDeviceConfiguration(string partNumber, IPowerSupplyConfigurator configurator)
        {
            ConfigurationValidator.ValidateLoadDeviceConfiguration(partNumber, configurator);

            string content = fileHelper.Load(Location.Resources, partNumber + FileHelperConstants.DeviceDescriptionFileExtension);
            if(content != null)
            {
                configurator.Deserialize(content);
                return;
            }
            MvxTrace.Error("The device configuration whose partNumber is {0} cannot be loaded because it cannot be found", partNumber);
            throw new PowerSupplyConfigurationException(ConfigurationErrorCode.ConfigurationNotFound);
        }

        public void SaveConfiguration(string configurationName, IPowerSupplyConfigurator configurator)
        {
            ConfigurationValidator.ValidateSaveConfiguration(configurationName, configurator);

            string content = configurator.Serialize();
            fileHelper.Save(configurationName + FileHelperConstants.ConfigurationFileExtension, content);
        }

        /// <summary>
        /// The file list is read again and stripped on every call. The match is an exact,
        /// case-sensitive comparison against the stripped names.
        /// </summary>
        public bool ExistsConfiguration(string configurationName)
        {
            ConfigurationValidator.ValidateExistsConfiguration(configurationName);

            return RemoveFileExtension(fileHelper.GetList(), FileHelperConstants.ConfigurationFileExtension).Contains(configurationName);
        }
    }
}
