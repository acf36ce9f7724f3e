/*
 * Kinds of failure an NFC read or write of the power supply can report; tests read their text
 * through NfcException's Message.
 */
namespace Quint4Configurator.Model
{
    public enum NfcError
    {
        GeneralError,
        FormatError,
        UsbConnectionFailed,
        TagConnectionFailed,
        ReadFailedWriteCanceled,
        IndexOutOfRange,
        NfcNotSupported,
        NoQuint4Device,
        NfcDisabled,
        ChecksumError,
        WrongDeviceType,
        PasswordProtected,
        Timeout,
        ErrorMessage
    }
}
