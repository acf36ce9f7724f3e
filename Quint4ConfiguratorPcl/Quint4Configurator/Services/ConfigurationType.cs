/*
 * Names the source a loaded configuration came from, including none.
 */
namespace Quint4Configurator.Services
{
    public enum ConfigurationType
    {
        DEVICE_CONFIGURATION,
        USER_CONFIGURATION,
        READ_NFC_CONFIGURATION,
        NO_LOAD_CONFIGURATION, 
    }
}
