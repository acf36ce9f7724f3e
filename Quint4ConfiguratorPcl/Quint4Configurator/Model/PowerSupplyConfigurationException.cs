using System;
using Quint4Configurator.Properties;

namespace Quint4Configurator.Model
{
  /// <summary>
  /// Exceptions for the Quint configuration file handling.
  /// Most of the time the errors codes are returned and our code translates them in exceptions.
  /// </summary>
  public class PowerSupplyConfigurationException : Exception
  {
    private ConfigurationErrorCode _errorCode;

    /// <summary>
    /// Constructor for PowerSupplyConfigurationException with a message
    /// </summary>
    public PowerSupplyConfigurationException(string message)
      : this(message, null)
    {
    }

    /// <summary>
    /// Constructor for PowerSupplyConfigurationException including an inner exception
    /// </summary>
    public PowerSupplyConfigurationException(string message, Exception innerException)
      : base(message, innerException)
    {
      // Message returns the caller's text only for ErrorMessage, so both message constructors must
      // set it.
      _errorCode = ConfigurationErrorCode.ErrorMessage;
    }

    /// <summary>
    /// Additional Constructor for PowerSupplyConfigurationException
    /// </summary>
    public PowerSupplyConfigurationException(ConfigurationErrorCode errorCode)
    {
      // No message is passed to the base here, so Message comes only from the error code. If this
      // constructor gets ErrorMessage, Message returns the default Exception text.
      _errorCode = errorCode;
    }

    /// <summary>
    /// The exception message for the error code
    /// </summary>
    public override string Message
    {
      get
      {
        switch (_errorCode)
        {
            case ConfigurationErrorCode.ConfigurationNotFound:
                return PCLRes.TXS_ConfigurationNotFound;
            case ConfigurationErrorCode.UnknownParameter:
                return PCLRes.TXS_UnknownParameter;
            case ConfigurationErrorCode.ErrorMessage:
                return base.Message;
            default:
                // Any code not listed falls back to the general NFC error text, even for
                // configuration errors.
                return PCLRes.TXS_ErrNfcGeneral;
        }
      }
    }
  }

  /// <summary>
  /// NFC Exception
  /// </summary>
	public class NfcException : Exception
	{
    /// <summary>
    /// NFC Exception
    /// </summary>
		public NfcException(string message)
			: base(message)
		{
			Status = NfcError.ErrorMessage;
		}

		public NfcException(NfcError status)
		{
			Status = status;
		}

    /// <summary>
    /// The base message is empty, so with the ErrorMessage status Message is an empty string.
    /// </summary>
    public NfcException(NfcError status, Exception innerException)
      : base("", innerException)
    {
      Status = status;
    }

    /// <summary>
    /// Status
    /// </summary>
		public NfcError	Status
    { get; set;} 

		/// <summary>
		/// Message is rebuilt from Status on each read, so setting Status later changes the text.
		/// </summary>
		public override string Message
		{
			get
			{
        switch (Status)
        {
          case NfcError.NfcNotSupported:
            return PCLRes.TXT_ErrNfcNotSupported;
          case NfcError.NfcDisabled:
            return PCLRes.TXT_ErrNfcDisabled;
          case NfcError.Timeout:
            return PCLRes.TXS_ErrNfcTimeout;
          case NfcError.NoQuint4Device:
            return PCLRes.TXT_NoQuint4Device;
          case NfcError.ChecksumError:
            // A checksum error is shown as the prompt to power on the device.
            return PCLRes.TXT_PowerOnDevice;
          case NfcError.WrongDeviceType:
            return PCLRes.TXT_WrongDeviceType;
          case NfcError.PasswordProtected:
            return PCLRes.TXT_PasswordProtected;
          case NfcError.ErrorMessage:
            return base.Message;
          default:
            return PCLRes.TXS_ErrNfcGeneral;
        }
			}
		}
	}
}
