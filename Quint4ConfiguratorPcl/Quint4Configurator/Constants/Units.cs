/*
 * Groups unit symbol strings as constants for millivolts, volts, milliamps, seconds and percent.
 */
namespace Quint4Configurator.Constants
{
    class Units
    {
        public const string Millivolts = "mV";
        public const string Volts = "V";
        public const string Milliamps = "mA";
        public const string Seconds = "s";
        public const string Percentage = "%";
    }
}
