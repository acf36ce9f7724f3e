/*
 * Lists every DeviceDescription or looks one up by part number.
 */
using System.Collections.Generic;
using Quint4Configurator.Model;
using Quint4Configurator.Tools;

namespace Quint4Configurator.Services
{
    public interface IDeviceDescriptionManager
    {
        IList<DeviceDescription> GetAllDeviceDescriptions();
        DeviceDescription GetDeviceDescription(string partNumber);
    }
}
