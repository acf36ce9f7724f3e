/*
 * Configuration error kinds: missing configuration, unknown parameter, generic message.
 */
namespace Quint4Configurator.Model
{
    public enum ConfigurationErrorCode
    {
        ConfigurationNotFound,
        UnknownParameter,
        ErrorMessage,
    }
}
