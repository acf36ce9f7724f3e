/*
 * Device-description error kinds: description missing, invalid, or generic message.
 */
namespace Quint4Configurator.Model
{
    public enum DeviceDescriptionErrorCode
    {
        DeviceDescriptionNotFound,
        NotValidDescription,
        ErrorMessage,
    }
}
