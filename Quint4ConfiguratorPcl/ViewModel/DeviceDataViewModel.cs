/*
 * Holds device identification data for display (description, part and order strings, serial
 * number, date code, device mark, operating times) and runs the write-protection password
 * workflow. Most setters store the value and call DataChanged, which tells bindings to re-read the
 * computed Summary, SummaryLine, SummaryText and AppSummaryText. DeviceMark and OldPassword
 * validate their input, set the main view model's ErrorExist flag and throw ArgumentException on
 * failure so a bound view rejects the entry. WriteProtectionCommand runs SetProtection, which
 * either removes protection when the typed password matches the main view model's DevicePassword
 * or sets a new one when two entries match; LeaveCommand closes the panel.
 */
using MvvmCross.Core.ViewModels;
using Quint4Configurator.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace Quint4ConfiguratorPcl.ViewModel
{
    public class DeviceDataViewModel : MvxViewModel
    {
        /// <summary>
        /// Provides validation, ErrorExist, DevicePassword and the panel hand-off. The
        /// parameterless constructor leaves it null, so DeviceMark, OldPassword, setting
        /// PasswordProtection to false, Leave and SetProtection need the constructor that passes it
        /// in.
        /// </summary>
        MainViewModelBase mainViewModel;
        #region private-Variables

        private bool visible;

        private string errorMessage;

        private string deviceMark;

        /// <summary>
        /// KMAT_Enabled follows KMAT_OrderString (true when it is non-empty) and controls both the
        /// part-number line in Summary and the suffix DeviceDescription adds.
        /// </summary>
        private string kmat_OEMString;
        private string kmat_OrderString;
        private bool kmat_Enabled;
        private bool kmat_Visible;
        private int kmat_NoParams;

        private string deviceDescription;
        private string revisionNumber;
        private string partNumber;
        private string displayPartNumber;
        private string dateCode;
        private string dateCodeYear;
        private string dateCodeWeek;
        private string serialNumber;
        private string totalOperatingTime;
        private string lastOperatingTime;
        private bool passwordProtection;
        private string oldPassword;
        /// <summary>
        /// Raised by one on each successful protection removal in SetProtection.
        /// </summary>
        private int changeCount;
        private string commitPassword;
        /// <summary>
        /// displayPassword is the text the user types; non-empty entries are copied into
        /// OldPassword, which carries the length check.
        /// </summary>
        private string displayPassword;

        /// <summary>
        /// Button and label texts that PasswordProtection switches between its enabled and disabled
        /// wording.
        /// </summary>
        private string buttonWPText;
        private string labelWPText;

        #endregion

        #region Konstruktoren
        public DeviceDataViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.WriteProtectionCommand = new MvxCommand(() => this.SetProtection());
        }

        public DeviceDataViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.WriteProtectionCommand = new MvxCommand(() => this.SetProtection());
        }
        #endregion

        #region Commands

        public ICommand LeaveCommand { get; private set; }

        public ICommand WriteProtectionCommand { get; private set; }
        #endregion

        #region Summary

        public string SummaryLine
        {
            get { return string.Join(", ", this.Summary); }
        }

        public string SummaryText
        {
            get { return string.Join(Environment.NewLine, this.Summary); }
        }
        /// <summary>
        /// The app summary is just the description, including any suffix DeviceDescription added.
        /// </summary>
        public string AppSummaryText
        {
            get { return DeviceDescription; }
        }
        /// <summary>
        /// Rebuilt on each read. Missing values show "----" instead of an empty field, and the
        /// lines come in a fixed order: device, part number, serial number, date code, optional
        /// device mark (one or two lines), total and last operating time, write-protection state.
        /// </summary>
        public List<string> Summary
        {
            get
            {
                var lines = new List<string>();

                string line = string.Empty;

                line = PCLRes.TXS_Device + " : " + this.DeviceDescription;
                lines.Add(line);
                // The display part number is the default; the block below may replace it with the
                // order string.
                if (string.IsNullOrEmpty(this.DisplayPartNumber))
                {
                    line = PCLRes.TXS_Partnumber + " : ----";
                }
                else
                {
                    line = PCLRes.TXS_Partnumber + " : " + this.DisplayPartNumber;
                }

                if (this.KMAT_Enabled)
                {
                    if (!string.IsNullOrEmpty(this.KMAT_OrderString))
                    {
                        // The order string wins only when it is non-empty and its first character
                        // code is not 255; its first 7 characters are used, so a shorter order
                        // string throws ArgumentOutOfRangeException.
                        if (Convert.ToInt16(KMAT_OrderString.ToCharArray()[0]) != 255)
                        {
                            line = PCLRes.TXS_Partnumber + " : " + this.KMAT_OrderString.Substring(0, 7);
                        }
                    }
                }
                lines.Add(line);

                if (string.IsNullOrEmpty(this.SerialNumber))
                {
                    line = PCLRes.TXS_Seriennummer + " : ----";
                }
                else
                {
                    line = PCLRes.TXS_Seriennummer + " : " + this.SerialNumber;
                }

                lines.Add(line);

                // Both parts are required, and they are joined with no separator between year and
                // week.
                if (string.IsNullOrEmpty(this.DateCodeYear) || string.IsNullOrEmpty(this.DateCodeWeek))
                {
                    line = PCLRes.TXS_Datecode + " : ----";
                }
                else
                {
                    line = PCLRes.TXS_Datecode + " : " + this.DateCodeYear + this.DateCodeWeek;
                }
                lines.Add(line);

                // A mark longer than 18 characters is split: the first 18 go on the labelled line
                // and the rest on an unlabelled line after it. Example: a 25-character mark gives
                // 18 and 7 characters on two lines.
                if (!string.IsNullOrEmpty(this.DeviceMark))
                {
                    string deviceMarkPart1 = string.Empty, deviceMarkPart2 = string.Empty;

                    if (this.DeviceMark.Length > 18)
                    {
                        deviceMarkPart1 = this.DeviceMark.Substring(0, 18);
                        deviceMarkPart2 = this.DeviceMark.Substring(18, this.DeviceMark.Length - 18);
                        line = PCLRes.TXS_DeviceMark + " : " + deviceMarkPart1;
                        lines.Add(line);
                        lines.Add(deviceMarkPart2);
                    }
                    else
                    {
                        line = PCLRes.TXS_DeviceMark + " : " + this.DeviceMark;
                        lines.Add(line);
                    }
                }
                if (string.IsNullOrEmpty(this.TotalOperatingTime) || Convert.ToDouble(this.TotalOperatingTime) == 0.0)
                {
                    line = PCLRes.TXS_TotalOperatingTime + " : ----";
                }
                else
                {
                    line = PCLRes.TXS_TotalOperatingTime + " : " + this.TotalOperatingTime + " " + PCLRes.TXT_HourAbbreviation;
                }
                lines.Add(line);

                if (string.IsNullOrEmpty(this.LastOperatingTime) || Convert.ToDouble(this.LastOperatingTime) == 0.0)
                {
                    line = PCLRes.TXS_LastOperatingTime + " : ----";
                }
                else
                {
                    line = PCLRes.TXS_LastOperatingTime + " : " + this.LastOperatingTime + " " + PCLRes.TXT_HourAbbreviation;
                }
                lines.Add(line);

                if (this.PasswordProtection)
                {
                    line = PCLRes.TXS_WritProtectionEnabled;
                }
                else
                {
                    line = PCLRes.TXS_WritProtectionDisabled;
                }
                lines.Add(line);

                return lines;
            }
        }

        /// <summary>
        /// The summary properties have no backing fields, so these notifications make bindings
        /// re-read them after any change.
        /// </summary>
        private void DataChanged()
        {
            this.RaisePropertyChanged(() => this.Summary);
            this.RaisePropertyChanged(() => this.SummaryLine);
            this.RaisePropertyChanged(() => this.SummaryText);
            this.RaisePropertyChanged(() => this.AppSummaryText);
        }
        #endregion

        #region public_Variables

        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                this.SetProperty(ref this.visible, value);
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                this.SetProperty(ref this.errorMessage, value);
                this.DataChanged();
            }
        }
        /// <summary>
        /// ValidateDeviceMark decides acceptance; on failure the message is kept, ErrorExist blocks
        /// Leave, and the exception stops the value from being stored. A valid mark clears
        /// ErrorExist even if another field set it, since the flag is shared.
        /// </summary>
        public string DeviceMark
        {
            get { return this.deviceMark; }
            set
            {
                string errorMessage = "";

                if (!mainViewModel.ValidateDeviceMark(out errorMessage, value))
                {
                    ErrorMessage = errorMessage;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    mainViewModel.ErrorExist = false;
                    ErrorMessage = "";
                }
                this.SetProperty(ref this.deviceMark, value);
                this.DataChanged();
            }
        }


        public string KMAT_OEMString
        {
            get { return this.kmat_OEMString; }

            set
            {
                this.SetProperty(ref this.kmat_OEMString, value);
                this.DataChanged();
            }
        }

        /// <summary>
        /// Setting the order string also sets KMAT_Enabled before storing: null or empty disables
        /// it, anything else enables it.
        /// </summary>
        public string KMAT_OrderString
        {
            get { return this.kmat_OrderString; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.KMAT_Enabled = false;
                }
                else
                {
                    this.KMAT_Enabled = true;
                }
                this.SetProperty(ref this.kmat_OrderString, value);
                this.DataChanged();
            }
        }

        public bool KMAT_Enabled
        {
            get { return this.kmat_Enabled; }

            set
            {
                this.SetProperty(ref this.kmat_Enabled, value);
                this.DataChanged();
            }
        }

        public bool KMAT_Visible
        {
            get { return this.kmat_Visible; }

            set
            {
                this.SetProperty(ref this.kmat_Visible, value);
                this.DataChanged();
            }
        }

        public int KMAT_NoParams
        {
            get { return this.kmat_NoParams; }

            set
            {
                this.SetProperty(ref this.kmat_NoParams, value);
                this.DataChanged();
            }
        }

        /// <summary>
        /// The suffix depends on KMAT_Enabled and KMAT_OEMString at the moment of assignment, so
        /// set those first. Example: with an order string set, "X" and OEM text "ABC" store
        /// "X/ABC", and with no OEM text "X/...". The stored value keeps the suffix, so assigning
        /// it again appends a second one.
        /// </summary>
        public string DeviceDescription
        {
            get { return this.deviceDescription; }

            set
            {

                if (this.KMAT_Enabled)
                {
                    if (string.IsNullOrEmpty(this.KMAT_OEMString))
                    {
                        value += "/...";
                    }
                    else
                    {
                        value = value + "/" + this.KMAT_OEMString;
                    }

                }

                this.SetProperty(ref this.deviceDescription, value);
                this.DataChanged();
            }
        }

        public string RevisionNumber
        {
            get { return this.revisionNumber; }

            set
            {
                this.SetProperty(ref this.revisionNumber, value);
                this.DataChanged();
            }
        }

        public string PartNumber
        {
            get { return this.partNumber; }

            set
            {

                this.SetProperty(ref this.partNumber, value);
                this.DataChanged();
            }
        }
        public string DisplayPartNumber
        {
            get { return this.displayPartNumber; }

            set
            {
                this.SetProperty(ref this.displayPartNumber, value);
                this.DataChanged();
            }
        }

        public string DateCode
        {
            get { return this.dateCode; }

            set
            {
                this.SetProperty(ref this.dateCode, value);
                this.DataChanged();
            }
        }

        public string DateCodeYear
        {
            get
            {
                return this.dateCodeYear;
            }

            set
            {
                this.SetProperty(ref this.dateCodeYear, value);
                this.DataChanged();
            }
        }

        public string DateCodeWeek
        {
            get
            {
                return this.dateCodeWeek;
            }

            set
            {
                this.SetProperty(ref this.dateCodeWeek, value);
                this.DataChanged();
            }
        }

        public string SerialNumber
        {
            get { return this.serialNumber; }

            set
            {
                this.SetProperty(ref this.serialNumber, value);
                this.DataChanged();
            }
        }

        public string TotalOperatingTime
        {
            get { return this.totalOperatingTime; }

            set
            {
                this.SetProperty(ref this.totalOperatingTime, value);
                this.DataChanged();
            }
        }

        public string LastOperatingTime
        {
            get { return this.lastOperatingTime; }

            set
            {
                this.SetProperty(ref this.lastOperatingTime, value);
                this.DataChanged();
            }
        }

        /// <summary>
        /// These five values are plain auto-properties: they raise no change notification and do
        /// not feed the summaries.
        /// </summary>
        public int outputCurrent
        {
            get;
            set;
        }

        public int outputVoltage
        {
            get;
            set;
        }

        public int inputVoltage
        {
            get;
            set;
        }

        public int variants
        {
            get;
            set;
        }

        public int family
        {
            get;
            set;
        }



        /// <summary>
        /// Switching protection on shows the enabled texts, enables the old-password entry and
        /// disables the confirmation entry; switching it off shows the disabled texts, empties both
        /// password entries and enables both. The summary's write-protection line follows through
        /// DataChanged.
        /// </summary>
        public bool PasswordProtection
        {
            get { return this.passwordProtection; }

            set
            {
                if (value)
                {
                    // The label field is written directly, bypassing the LabelWPText setter, so
                    // the explicit notification below is what updates the view.
                    this.labelWPText = PCLRes.TXS_WritProtectionEnabled;
                    this.ButtonWPText = PCLRes.TXS_DisableProtection;

                    this.OldPasswordEnabled = true;
                    this.CommitPasswordEnabled = false;
                }
                else
                {
                    this.labelWPText = PCLRes.TXS_WritProtectionDisabled;
                    this.ButtonWPText = PCLRes.TXS_EnableProtection;

                    // Clearing through the OldPassword setter also clears ErrorMessage and
                    // ErrorExist, because an empty password passes its check.
                    this.OldPassword = "";
                    this.CommitPassword = "";

                    this.OldPasswordEnabled = true;
                    this.CommitPasswordEnabled = true;

                }

                // OldPasswordEnabled and CommitPasswordEnabled are auto-properties with no
                // notification of their own, so they are announced here together with the texts.
                this.RaisePropertyChanged(() => this.ButtonWPText);
                this.RaisePropertyChanged(() => this.LabelWPText);

                this.RaisePropertyChanged(() => this.OldPasswordEnabled);
                this.RaisePropertyChanged(() => this.CommitPasswordEnabled);


                this.SetProperty(ref this.passwordProtection, value);
                this.DataChanged();


            }
        }

        /// <summary>
        /// Null or empty is accepted and clears the error; any other value needs at least 4
        /// characters. Example: "abc" sets TXT_PasswordLen, flags ErrorExist and throws, while
        /// "abcd" is stored.
        /// </summary>
        public string OldPassword
        {
            get { return this.oldPassword; }

            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (value.Length < 4)
                    {
                        this.ErrorMessage = PCLRes.TXT_PasswordLen;
                        mainViewModel.ErrorExist = true;
                        throw new System.ArgumentException(ErrorMessage);
                    }
                    else
                    {
                        mainViewModel.ErrorExist = false;
                        ErrorMessage = "";
                    }
                }
                else
                {
                    mainViewModel.ErrorExist = false;
                    ErrorMessage = "";
                }

                this.SetProperty(ref this.oldPassword, value);
                this.DataChanged();
            }
        }

        private int ChangeCount
        {
            get { return this.changeCount; }

            set
            {
                this.SetProperty(ref this.changeCount, value);
                this.DataChanged();
            }
        }


        public bool OldPasswordEnabled
        {
            get;
            set;
        }

        public string CommitPassword
        {
            get { return this.commitPassword; }
            set
            {
                this.SetProperty(ref this.commitPassword, value);
                this.DataChanged();
            }
        }

        /// <summary>
        /// A non-empty entry is first copied into OldPassword, so a 1- to 3-character entry throws
        /// there and DisplayPassword itself is not updated. An empty entry is stored without
        /// touching OldPassword.
        /// </summary>
        public string DisplayPassword
        {
            get { return this.displayPassword; }

            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.OldPassword = value;
                }
                this.SetProperty(ref this.displayPassword, value);
                this.DataChanged();
            }
        }

        public bool CommitPasswordEnabled
        {
            get;
            set;
        }

        public string ButtonWPText
        {
            get { return this.buttonWPText; }

            set
            {
                this.SetProperty(ref this.buttonWPText, value);
                this.DataChanged();
            }
        }

        public string LabelWPText
        {
            get { return this.labelWPText; }

            set
            {
                this.SetProperty(ref this.labelWPText, value);
                this.DataChanged();
            }
        }


        #endregion

        #region private-methods

        /// <summary>
        /// With no error flagged it hides the panel, empties both password entries, evaluates the
        /// view, removes the greyed state and sets IsProjectLoaded. With an error flagged the panel
        /// stays open.
        /// </summary>
        private void Leave()
        {
            if (!mainViewModel.ErrorExist)
            {
                Visible = false;
                DisplayPassword = String.Empty;
                CommitPassword = String.Empty;
                mainViewModel.EvalDeviceDataView();
                mainViewModel.Greyed = false;
                mainViewModel.IsProjectLoaded = true;
            }
            // This runs whatever the error state, so after a successful leave EvalDeviceDataView
            // has run twice.
            mainViewModel.EvalDeviceDataView();
        }

        /// <summary>
        /// Toggles write protection. When it is on, the typed password must match DevicePassword to
        /// remove it; when it is off, the typed password and the confirmation must match to set a
        /// new one. A mismatch or missing entry only sets ErrorMessage and leaves the protection
        /// state unchanged.
        /// </summary>
        private void SetProtection()
        {
            ErrorMessage = "";

            // Copying through the OldPassword setter applies its 4-character rule, so a 1- to
            // 3-character entry throws ArgumentException out of the command before any check
            // below.
            OldPassword = this.DisplayPassword;
            string tempPassword = this.OldPassword;
            string devicePassword = mainViewModel.DevicePassword;

            if (PasswordProtection)
            {
                if (!string.IsNullOrEmpty(this.OldPassword))
                {
                    // Both sides are padded with spaces to 6 characters before comparing, so a
                    // typed "abcd" matches a stored "abcd" or "abcd  ". The stored password must
                    // not be null here, since its Length is read.
                    if (tempPassword.Length < 6)
                    {
                        tempPassword = tempPassword.PadRight(6, ' ');

                    }
                    if (devicePassword.Length < 6)
                    {
                        devicePassword = devicePassword.PadRight(6, ' ');
                    }

                    if (tempPassword == devicePassword)
                    {
                        // On a match, ChangeCount rises, clearPassword runs on the main view
                        // model, PasswordProtectionCleared and PasswordShowChangeMsg are set, and
                        // switching PasswordProtection off resets the texts and entries.
                        ChangeCount++;
                        mainViewModel.clearPassword();

                        mainViewModel.PasswordProtectionCleared = true;
                        mainViewModel.PasswordShowChangeMsg = true;

                        this.PasswordProtection = false;
                        OldPassword = "";
                        this.DisplayPassword = "";
                        this.CommitPassword = "";
                        ErrorMessage = "";
                    }
                    else
                    {
                        this.ErrorMessage = PCLRes.TXT_PasswordWrong;
                        // SetProperty announces only a change of value, so the message is raised
                        // again here to make the view show it even when the same text was already
                        // set.
                        this.RaisePropertyChanged(() => this.ErrorMessage);
                    }
                }
                else
                {
                    this.ErrorMessage = PCLRes.TXT_PasswordEnter;
                    this.RaisePropertyChanged(() => this.ErrorMessage);
                }
            }
            else
            {
                // Setting a password needs both entries. OldPassword passed the 4-character rule
                // and must equal CommitPassword, so a new password has at least 4 characters even
                // though CommitPassword itself is not checked.
                if (!string.IsNullOrEmpty(this.OldPassword) && !string.IsNullOrEmpty(this.CommitPassword))
                {
                    if (this.OldPassword == this.CommitPassword)
                    {
                        this.ErrorMessage = "";
                        // The new password is stored unpadded; padding happens only in the
                        // comparison above. The flags that follow mark protection as set and not
                        // cleared, turn off the change message and set IsFactorySet to false.
                        mainViewModel.DevicePassword = this.CommitPassword;
                        this.CommitPassword = "";
                        this.DisplayPassword = "";

                        mainViewModel.PasswordProtectionSet = true;
                        this.PasswordProtection = true;
                        mainViewModel.PasswordShowChangeMsg = false;
                        mainViewModel.PasswordProtectionCleared = false;
                        mainViewModel.IsFactorySet = false;
                    }
                    else
                    {
                        this.ErrorMessage = PCLRes.TXT_PasswordNotEqual;
                        this.RaisePropertyChanged(() => this.ErrorMessage);
                    }
                }
                else
                {
                    this.ErrorMessage = PCLRes.TXT_PasswordEnterCommit;
                    this.RaisePropertyChanged(() => this.ErrorMessage);
                }
            }
        }
        #endregion
    }
}
