/*
 * Holds the settings of a control-input panel: two switching-condition flags (OnPSUGNDOn and
 * OnPSUGNDOff), a disabled mode, and switch-on and switch-off delays kept as text in the range 0
 * to 12. The delay setters validate through the shared main view model, set its ErrorExist flag,
 * and throw ArgumentException on bad input so a bound view can reject the entry. Each accepted
 * change calls DataChanged, which tells bindings to re-read the computed Summary, SummaryLine,
 * SummaryText and AppSummaryText. The mode setters also set colour strings and DelayEnabled for
 * the view, and Leave closes the panel only while no error is flagged.
 */
using MvvmCross.Core.ViewModels;
using Quint4Configurator.Properties;
using Quint4Configurator.Tools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class ControlInputViewModel : MvxViewModel
    {
        /// <summary>
        /// Colours are #AARRGGBB strings: ShadowColor is white with alpha 0x99, about 60 % opaque,
        /// laid over a control to shade it; NormalColor is white with alpha 0, so the overlay is
        /// invisible.
        /// </summary>
        private const string ShadowColor = "#99FFFFFF";
        private const string NormalColor = "#00FFFFFF";
        /// <summary>
        /// Supplies CutDigits, ValidateDoubleValue, the ErrorExist flag and the hand-off in Leave;
        /// the parameterless constructor leaves it null, so the delay setters and Leave need the
        /// constructor that passes it in.
        /// </summary>
        MainViewModelBase mainViewModel;

        #region private-Variables

        private List<string> timeSelectionList;
        private string selectedDelayON;
        private string selectedDelayOFF;
        private string delayON;
        private string delayOFF;
        /// <summary>
        /// The index fields are stored and announced as given; no code here converts between an
        /// index and the delay strings.
        /// </summary>
        private int selectedDelayONIndex;
        private int selectedDelayOFFIndex;
        private bool delaySwitchActivated;
        private bool visible;
        private bool onPSUGNDOff;
        private bool onPSUGNDOn;
        private bool controlInputDisabled;
        private string switchOnDefault;
        private string switchOffDefault;

        private string onPSUDisableColor;
        private string onPSUGNDOnColor;
        private string onPSUGNDOffColor;
        private string headColor;
        private string disabledColor;

        private bool delayEnabled;

        private string errorMessage;

        #endregion

        #region Konstruktoren
        public ControlInputViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());

            // Order matters for the colours: ControlInputDisabled = true shades HeadColor and both
            // option colours and sets DisabledColor to NormalColor, then each false flag below
            // sets DisabledColor back to ShadowColor, so after construction all four colours are
            // ShadowColor and DelayEnabled is false.
            this.ControlInputDisabled = true;
            this.OnPSUGNDOff = false;
            this.OnPSUGNDOn = false;

            InitializeControls();
        }

        public ControlInputViewModel(MainViewModelBase mainViewModel)
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.mainViewModel = mainViewModel;
            this.ControlInputDisabled = true;
            this.OnPSUGNDOff = false;
            this.OnPSUGNDOn = false;


            InitializeControls();
        }
        #endregion

        #region Commands
        public ICommand LeaveCommand { get; private set; }
        #endregion

        /// <summary>
        /// Fills TimeSelectionList with delay choices from 0 upward in steps of 0.1 while the
        /// running sum stays below 12; the list is replaced, not appended to.
        /// </summary>
        private void InitializeControls()
        {
            this.TimeSelectionList = new List<string>();
            for (double index = 0.0; index < 12; index += 0.1)
            {
                // The double counter accumulates rounding error (three additions of 0.1 give
                // 0.30000000000000004); N1 rounds it to one decimal, e.g. "0.3", using the current
                // culture's separator, so German settings give "0,3".
                string numberString = string.Format("{0:N1}", index);
                this.TimeSelectionList.Add(numberString);
            }
        }

        #region public-Variables

        public List<string> TimeSelectionList
        {
            get { return this.timeSelectionList; }
            set { this.SetProperty(ref this.timeSelectionList, value); }
        }

        /// <summary>
        /// Validated against 0 to 12 by UpdateDoubleValue; CallerMemberName passes
        /// "SelectedDelayON", so SetProperty announces this property. An invalid entry throws and
        /// leaves the stored text unchanged.
        /// </summary>
        public string SelectedDelayON
        {
            get { return this.selectedDelayON; }

            set
            {
                UpdateDoubleValue(value, 0, 12.0, ref this.selectedDelayON);
            }
        }

        public string SelectedDelayOFF
        {
            get { return this.selectedDelayOFF; }

            set
            {
                this.UpdateDoubleValue(value, 0, 12, ref this.selectedDelayOFF);
            }
        }

        /// <summary>
        /// Clamps negatives to zero, validates the text to 0 through 12 and stores the text
        /// ValidateDoubleValue hands back. Example: if CutDigits returns "-1,5" in a German
        /// culture, it parses to -1.5 and is replaced by "0" before validation.
        /// </summary>
        public string DelayON
        {
            get { return this.delayON; }

            set
            {
                string errorMessage = "";

                value = mainViewModel.CutDigits(value, 1);

                if (Convert.ToDouble(value) < 0)
                    value = 0.0.ToString();

                // The bounds are passed as current-culture text ("0" and "12"), and the out
                // parameter overwrites value with the validated text. On failure the message is
                // kept for the view, ErrorExist blocks Leave, and the exception makes the binding
                // reject the entry, so the field keeps its old value.
                if (!mainViewModel.ValidateDoubleValue(out errorMessage, value, out value, 0.0.ToString(), 12.0.ToString()))
                {
                    ErrorMessage = errorMessage;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    // ErrorExist and ErrorMessage are cleared only for non-empty text; an empty
                    // result is still stored below but leaves any earlier error in place.
                    if (!string.IsNullOrEmpty(value))
                    {
                        mainViewModel.ErrorExist = false;
                        ErrorMessage = "";
                        DataChanged();
                    }
                }

                this.SetProperty(ref this.delayON, value);

                // This call comes after SetProperty so the summaries are announced with the new
                // delay; the call inside the branch above runs before the store and sees the old
                // one.
                DataChanged();

            }
        }

       /// <summary>
       /// Works step for step like DelayON, with the same 0 to 12 range, for the switch-off delay.
       /// </summary>
       public string DelayOFF
        {
            get { return this.delayOFF; }
            set
            {
                string errorMessage = "";
                value = mainViewModel.CutDigits(value, 1);

                if (Convert.ToDouble(value) < 0)
                    value = 0.0.ToString();

                if (!mainViewModel.ValidateDoubleValue(out errorMessage, value, out value, 0.0.ToString(), 12.0.ToString()))
                {
                    ErrorMessage = errorMessage;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        mainViewModel.ErrorExist = false;
                        ErrorMessage = "";
                        DataChanged();
                    }
                }

                this.SetProperty(ref this.delayOFF, value);

                DataChanged();

            }
        }


        /// <summary>
        /// Shared validate-and-store path for the Selected* delay setters: ValidateDoubleValue
        /// checks the value against minValue..maxValue and returns the text to store, and
        /// propertyName from CallerMemberName lets SetProperty announce the calling property.
        /// Unlike DelayON there is no negative clamp and no CutDigits step.
        /// </summary>
        private void UpdateDoubleValue(string value, double minValue, double maxValue, ref string target, [CallerMemberName] string propertyName = null)
        {
            string errorMessage = string.Empty;

            string min = minValue.ToString(CultureInfo.CurrentCulture);
            string max = maxValue.ToString(CultureInfo.CurrentCulture);

            if (mainViewModel.ValidateDoubleValue(out errorMessage, value, out value, min, max))
            {
                // Storing happens before the error is cleared, and on failure nothing is stored,
                // so target receives only validated text.
                this.SetProperty(ref target, value, propertyName);
                ErrorMessage = string.Empty;
                mainViewModel.ErrorExist = false;
                DataChanged();
            }
            else
            {
                ErrorMessage = errorMessage;
                mainViewModel.ErrorExist = true;
                throw new System.ArgumentException(ErrorMessage);
            }
        }

        public int SelectedDelayONIndex
        {
            get { return this.selectedDelayONIndex; }

            set
            {
                this.SetProperty(ref this.selectedDelayONIndex, value);
                DataChanged();
            }
        }

        public int SelectedDelayOFFIndex
        {
            get { return this.selectedDelayOFFIndex; }

            set
            {
                this.SetProperty(ref this.selectedDelayOFFIndex, value);
                DataChanged();
            }
        }

        public bool DelaySwitchActivated
        {
            get { return this.delaySwitchActivated; }

            set
            {
                this.SetProperty(ref this.delaySwitchActivated, value);
                DataChanged();
            }
        }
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
        /// Rebuilt on every read: one line for each set flag (both may appear, since neither setter
        /// clears the other), then one line per delay whose value is not 0.1.
        /// </summary>
        public List<string> Summary
        {
            get
            {
                var lines = new List<string>();

                // Einschaltbedingung
                if (this.onPSUGNDOn)
                {
                    lines.Add(PCLRes.TXS_PSUOnGND);
                }
                if (this.onPSUGNDOff)
                {
                    lines.Add(PCLRes.TXS_PSUOnNotGND);
                }

                // A delay equal to 0.1 gets no line. Example: "0,1" in a German culture parses to
                // exactly 0.1 and is skipped, while "2,5" adds "<label> : 2,5 s". A delay never
                // set is null, converts to 0, and is listed with an empty value.
                double SelectedDelayONValue = Convert.ToDouble(this.DelayON);
                double SelectedDelayOFFValue = Convert.ToDouble(this.DelayOFF);

                // Zeitverzögerungen
                if (SelectedDelayONValue != 0.1)
                {
                    lines.Add(PCLRes.TXS_DelayOn + " : " + this.DelayON + " s");
                }
                if (SelectedDelayOFFValue != 0.1)
                {
                    lines.Add(PCLRes.TXS_DelayOff + " : " + this.DelayOFF + " s");
                }

                return lines;
            }
        }
        /// <summary>
        /// Passes an input-status line and a delay line to AppSummaryBuilder.Build; the delay line
        /// is an empty string when both delays are 0.1 or unset.
        /// </summary>
        public string AppSummaryText
        {
            get
            {
                string line1 = CreateLineInputStatus();
                string line2 = CreateLineDelayOnOff();

                return AppSummaryBuilder.Build(line1, line2);
            }
        }

        /// <summary>
        /// Returns the opened text only when OnPSUGNDOn is set; every other state, including the
        /// disabled mode and neither flag set, gives the closed text.
        /// </summary>
        private string CreateLineInputStatus()
        {
            if (this.onPSUGNDOn)
                return PCLRes.TXS_PsuOnIfOpened;
            return PCLRes.TXS_PsuOnIfClosed;
        }

        /// <summary>
        /// Lists the delays joined by "; ". Delays that are empty or equal to 0.1 in the
        /// current culture are left out; if both are left out, the result is an empty string.
        /// </summary>
        private string CreateLineDelayOnOff()
        {
            List<string> items = new List<string>();

            if (!String.IsNullOrWhiteSpace(DelayON))
            {
                // This is a text comparison, so it matches only the F1 form: in a German culture
                // "0,1" is left out but "0,10" would be listed.
                if (DelayON != (0.1).ToString("F1", CultureInfo.CurrentCulture))
                {
                    items.Add(String.Format(PCLRes.TXS_SummaryDelayOn + " = {0}{1}", DelayON, "s"));
                }
            }

            if (!String.IsNullOrWhiteSpace(DelayOFF))
            {
                if (DelayOFF != (0.1).ToString("F1", CultureInfo.CurrentCulture))
                {
                    items.Add(String.Format(PCLRes.TXS_SummaryDelayOff + " = {0}{1}", DelayOFF, "s"));
                }
            }

            return String.Join("; ", items);
        }
        #endregion
        public bool Visible
        {
            get { return this.visible; }

            set
            {
                this.SetProperty(ref this.visible, value);
            }
        }

        /// <summary>
        /// True unshades this option and the header and enables the delays; false shades this
        /// option and the disabled option. The other flag and its colour are left as they are.
        /// Colours change before the flag is stored, and DataChanged then refreshes the summaries.
        /// </summary>
        public bool OnPSUGNDOff
        {
            get { return this.onPSUGNDOff; }

            set
            {
                if (value)
                {
                    this.OnPSUGNDOffColor = NormalColor;
                    this.DelayEnabled = true;

                    this.HeadColor = NormalColor;
                }
                else
                {
                    this.OnPSUGNDOffColor = ShadowColor;
                    this.DisabledColor = ShadowColor;
                }

                this.SetProperty(ref this.onPSUGNDOff, value);
                DataChanged();
            }
        }

        public bool OnPSUGNDOn
        {
            get { return this.onPSUGNDOn; }

            set
            {
                if (value)
                {
                    this.OnPSUGNDOnColor = NormalColor;
                    this.DelayEnabled = true;

                    this.HeadColor = NormalColor;
                }
                else
                {
                    this.OnPSUGNDOnColor = ShadowColor;
                    this.DisabledColor = ShadowColor;
                }

                this.SetProperty(ref this.onPSUGNDOn, value);
                DataChanged();
            }
        }

        /// <summary>
        /// True shades the header and both options, unshades the disabled option and turns off the
        /// delays; false only shades the disabled option and re-enables the delays, leaving the
        /// header and option colours as the other setters last set them.
        /// </summary>
        public bool ControlInputDisabled
        {
            get { return this.controlInputDisabled; }

            set
            {
                if (value)
                {
                    this.DisabledColor = NormalColor;

                    this.HeadColor = ShadowColor;
                    this.OnPSUGNDOnColor = ShadowColor;
                    this.OnPSUGNDOffColor = ShadowColor;

                    this.DelayEnabled = false;
                }
                else
                {
                    this.DisabledColor = ShadowColor;
                    this.DelayEnabled = true;
                }

                this.SetProperty(ref this.controlInputDisabled, value);
                DataChanged();
            }
        }

        public string SwitchOnDefault
        {
            get { return this.switchOnDefault; }

            set
            {
                this.SetProperty(ref this.switchOnDefault, value);
            }
        }

        public string SwitchOffDefault
        {
            get { return this.switchOffDefault; }

            set
            {
                this.SetProperty(ref this.switchOffDefault, value);
            }
        }

        public string OnPSUDisableColor
        {
            get
            {
                return this.onPSUDisableColor;
            }

            set { this.SetProperty(ref this.onPSUDisableColor, value); }

        }




        public string OnPSUGNDOnColor
        {
            get { return this.onPSUGNDOnColor; }

            set { this.SetProperty(ref this.onPSUGNDOnColor, value); }
        }

        public string OnPSUGNDOffColor
        {
            get { return this.onPSUGNDOffColor; }

            set { this.SetProperty(ref this.onPSUGNDOffColor, value); }
        }

        public string HeadColor
        {
            get { return this.headColor; }

            set { this.SetProperty(ref this.headColor, value); }
        }

        public string DisabledColor
        {
            get { return this.disabledColor; }

            set { this.SetProperty(ref this.disabledColor, value); }
        }

        public bool DelayEnabled
        {
            get
            {
                return this.delayEnabled;
            }

            set
            {
                this.SetProperty(ref this.delayEnabled, value);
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
        /// With ErrorExist set the command does nothing and the panel stays open; otherwise it
        /// hides the panel, asks the main view model to evaluate this view, removes the greyed
        /// state and sets IsProjectLoaded.
        /// </summary>
        private void Leave()
        {
            if (!mainViewModel.ErrorExist)
            {
                Visible = false;
                mainViewModel.EvalControlInputView();
                mainViewModel.Greyed = false;
                mainViewModel.IsProjectLoaded = true;
            }
        }

        /// <summary>
        /// The summary properties have no backing fields and are rebuilt on each read, so these
        /// notifications make bindings re-read them after a change.
        /// </summary>
        private void DataChanged()
        {
            this.RaisePropertyChanged(() => this.Summary);
            this.RaisePropertyChanged(() => this.SummaryLine);
            this.RaisePropertyChanged(() => this.SummaryText);
            this.RaisePropertyChanged(() => this.AppSummaryText);
        }
    }
}
