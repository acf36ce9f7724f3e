using System;
using Quint4Configurator.Model;

namespace Quint4Configurator.Tools
{
    /// <summary>
    /// Builds a default configuration file name from a device description.
    /// </summary>
    public class FileNameGenerator
    {
        /// <summary>
        /// Example: Phase 3, Voltage 24, Current 10 and attempt 2 give "PS-3AC-24DC-10A_2". Passing
        /// zero or a negative attempt leaves off the suffix.
        /// </summary>
        public static string GenerateDefaultFileName(DeviceDescription deviceDescription,int attempt)
        {
            string filename = "PS-"+deviceDescription.Phase + "AC-" + deviceDescription.Voltage + "DC-" + deviceDescription.Current +"A";

            if (attempt > 0)
                filename += "_" +Convert.ToString(attempt);
            
            return filename;
        }
    }
}
