/*
 * An exception whose Message comes from its error code: two lookup-failure codes map to localized
 * resource strings, a caller's text is kept when built from a string, and any other code falls
 * back to a general error string.
 */
using System;
using System.Net.Http;

namespace Quint4Configurator.Model
{
    public class DeviceDescriptionException : Exception
    {
        DeviceDescriptionErrorCode errorCode;

        public DeviceDescriptionException()
        { }

        public DeviceDescriptionException(string message)
            : this(message, null)
        {
        }

        public DeviceDescriptionException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Marks the exception as text-based so Message returns the string passed to base
            // rather than a resource string.
            this.errorCode = DeviceDescriptionErrorCode.ErrorMessage;
        }
		

        /// <summary>
        /// Sets only the code and passes no text to base.
        /// </summary>
        public DeviceDescriptionException(DeviceDescriptionErrorCode errorCode)
        {
            this.errorCode = errorCode;
        }

        public override string Message
        {
            get
            {
                switch (errorCode)
                {
                    case DeviceDescriptionErrorCode.DeviceDescriptionNotFound:
                        return Properties.PCLRes.TXT_DeviceNotFound;
                    case DeviceDescriptionErrorCode.NotValidDescription:
                        return Properties.PCLRes.TXT_DeviceInvalid;
                    case DeviceDescriptionErrorCode.ErrorMessage:
                        return base.Message;
             
                    // The parameterless constructor leaves errorCode at the enum's default value,
                    // which decides whether this branch is reached.
                    default:
                        return Properties.PCLRes.TXS_ErrNfcGeneral;
                }
            }
        }
    }

}
