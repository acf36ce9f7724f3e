/*
 * Lets the user pick one of three output characteristics (UI characteristic, fuse mode, hiccup)
 * and the three boost flags whose allowed combinations depend on that choice. The three mode
 * commands clear the other two mode flags before setting the chosen one. Each mode setter then
 * forces the boost values and their enable flags, and the boost setters switch each other on or
 * off while a mode flag is set. Most setters end in DataChanged, which refreshes the summary
 * texts; these are rebuilt from current state on every read. Leave closes the view only when the
 * main view model reports no error, checks the signal outputs and stores the boost values as the
 * new baseline.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Quint4Configurator.Tools;
using Quint4Configurator.Properties;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class CharacteristicViewModel : MvxViewModel
    {
        #region Member

        /// <summary>
        /// Only the second constructor sets this. VoltageNFC, DelayTime, FuseCurrentPercent, the
        /// boost setters and Leave all dereference it, so they need an instance built with a main
        /// view model.
        /// </summary>
        private MainViewModelBase mainViewModel;
        private string errorMessage;
        private double voltageNFC;
        private double current;
        private Characteristic characteristic;
        private bool visible;
        private bool uiCharacteristicsEnabled;
        private bool uiCharacteristicsDisabled;
        private bool fusemodeEnabled;
        private bool fusemodeDisabled;
        private bool fuseCurrentDerated;
        private bool hicupEnabled;
        private bool hicupDisabled;
        private bool sfbBoost;
        private bool sfbBoostDisable;
        private bool initDynamicBoost;
        private bool initStaticBoost;
        private bool dynamicBoost;
        private bool dynamicBoostDisable;
        private bool staticBoost;
        private bool staticBoostDisable;
        private string delayTime;
        private string fuseCurrentPercent;
        private string fuseCurrentAbsolut;
        private bool currentDerated;
        private bool fusemodeControlsEnabled;
        private bool boostChanged;
        #endregion // Member

        #region Constructor

        /// <summary>
        /// Creates only LeaveCommand. The mode commands stay null and mainViewModel is not set.
        /// </summary>
        public CharacteristicViewModel()
        {
            LeaveCommand = new MvxCommand(() => Leave());
        }

        /// <summary>
        /// Each command wraps a private method. The mode commands go through UICharMode, HiccupMode
        /// and FuseMode, which fix the order in which the three mode flags change.
        /// </summary>
        public CharacteristicViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            LeaveCommand = new MvxCommand(() => Leave());
            UICharCommand = new MvxCommand(() => UICharMode());
            HiccupCommand = new MvxCommand(() => HiccupMode());
            FuseCommand = new MvxCommand(() => FuseMode());
        }

        #endregion // Constructor

        #region Properties

        #region Commands
        public ICommand LeaveCommand
        { get; private set; }

        public ICommand UICharCommand
        { get; private set; }

        public ICommand HiccupCommand
        { get; private set; }

        public ICommand FuseCommand
        { get; private set; }
        #endregion //Commands

        /// <summary>
        /// Same entries as Summary, joined on one line with ", " between them.
        /// </summary>
        public string SummaryLine
        {
            get
            {
                return string.Join(", ", Summary);
            }
        }

        /// <summary>
        /// Same entries as Summary, one per line.
        /// </summary>
        public string SummaryText
        {
            get
            {
                return string.Join(Environment.NewLine, Summary);
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                // The setter also raises the summary notifications, so a change of error state
                // refreshes bound summary text.
                SetProperty(ref errorMessage, value);
                DataChanged();
            }
        }


        /// <summary>
        /// Builds a new list on each read. The mode flags are tested in order UI, fuse, hiccup and
        /// the first true one gives the mode entry; with none set the entry reads unknown. Fuse
        /// mode adds a delay line and a current percent line. One entry follows for each active
        /// boost, in the order static, dynamic, SFB.
        /// </summary>
        public List<string> Summary
        {
            get
            {
                string line;
                var summaryList = new List<string>();

                if (UiCharacteristicsEnabled)
                {
                    summaryList.Add(PCLRes.TXS_Mode + " : " + PCLRes.TXS_UICharacteristics);
                }
                else if (FusemodeEnabled)
                {
                    summaryList.Add(PCLRes.TXS_Mode + " : " + PCLRes.TXS_Fusemode);

                    line = PCLRes.TXS_FuseModeDelay + " " + DelayTime + " s";
                    summaryList.Add(line);

                    line = PCLRes.TXS_FuseModeCurrent + " " + FuseCurrentPercent + " %";
                    summaryList.Add(line);
                }
                else if (HicupEnabled)
                {
                    summaryList.Add(PCLRes.TXS_Mode + " : " + PCLRes.TXS_Hiccup);
                }
                else
                {
                    summaryList.Add(PCLRes.TXS_Mode + " : " + PCLRes.TXS_Unknown);
                }

                if (StaticBoost)
                {
                    summaryList.Add(PCLRes.TXS_StaticBoostActivated);
                }

                if (DynamicBoost)
                {
                    summaryList.Add(PCLRes.TXS_DynamicBoostActivated);
                }

                if (SfbBoost)
                {
                    summaryList.Add(PCLRes.TXS_SFBBoostActivated);
                }

                return summaryList;
            }
        }

        /// <summary>
        /// Unlike Summary, this reads the Characteristic enum rather than the mode flags. It passes
        /// a characteristic line and a boost line to AppSummaryBuilder.Build.
        /// </summary>
        public string AppSummaryText
        {
            get
            {
                var line1 = CreateLineCharacteristic(this.Characteristic);
                var line2 = CreateLineBoostParameters();
                return AppSummaryBuilder.Build(line1, line2);
            }
        }

        #region GUI


        #region Output
        /// <summary>
        /// The getter converts the main view model's output voltage to double on every read. The
        /// setter stores into voltageNFC and raises a notification, but reads still come from the
        /// main view model.
        /// </summary>
        public double VoltageNFC
        {
            get
            {
                return (Convert.ToDouble(mainViewModel.OutputVoltage.OutputVoltageNFC));
            }
            set
            {
                SetProperty(ref voltageNFC, value);
            }
        }

        public double Current
        {
            get
            {
                return current;
            }
            set
            {
                SetProperty(ref current, value);
            }
        }

        /// <summary>
        /// A mode setter assigns this only when it becomes true. RestoreViewState also assigns it
        /// directly without touching the mode flags.
        /// </summary>
        public Characteristic Characteristic
        {
            get
            {
                return characteristic;
            }
            set
            {
                SetProperty(ref characteristic, value);
                DataChanged();
            }
        }

        public string CharacteristicImage
        {
            get;
            private set;
        }


        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                SetProperty(ref visible, value);
            }
        }
        
        #endregion //Output

        /// <summary>
        /// When true, the setter hides the fuse controls, enables all three boost controls and
        /// switches all three boosts on. The boost assignments run before the field is stored, so
        /// the boost setters still see the previous mode for their cascade rules. Setting false
        /// only updates the inverse flag and leaves Characteristic unchanged.
        /// </summary>
        public bool UiCharacteristicsEnabled
        {
            get
            {
                return uiCharacteristicsEnabled;
            }
            set
            {
                /* Set the boost values and activate/deactivate the control buttons */
                if (value)
                {
                    FusemodeControlsEnabled = false;
                    StaticBoostDisable = false;
                    DynamicBoostDisable = false;
                    SfbBoostDisable = false;
                    SfbBoost = true;
                    StaticBoost = true;
                    DynamicBoost = true;
                }

                // Kept as the inverse of the enabled flag so bindings can use either one.
                UiCharacteristicsDisabled = !value;
                SetProperty(ref uiCharacteristicsEnabled, value);
                if (value) Characteristic = Characteristic.UICharacteristic;
                DataChanged();
            }
        }

        public bool UiCharacteristicsDisabled
        {
            get
            {
                return uiCharacteristicsDisabled;
            }
            set
            {
                SetProperty(ref uiCharacteristicsDisabled, value);
            }
        }

        /// <summary>
        /// When true, the setter shows the fuse controls and keeps static boost on and selectable.
        /// Dynamic and SFB boost are switched off and locked. SFB is cleared before dynamic boost
        /// is, so a still-set UI mode flag finds nothing left to cascade.
        /// </summary>
        public bool FusemodeEnabled
        {
            get
            {
                return fusemodeEnabled;
            }
            set
            {
                if (value)
                {
                    FusemodeControlsEnabled = true;

                    /* Set the boost values and activate/deactivate the control buttons */
                    StaticBoostDisable = false;
                    SfbBoost = false;
                    SfbBoostDisable = true;
                    DynamicBoost = false;
                    DynamicBoostDisable = true;
                    StaticBoost = true;
                }

                FusemodeDisabled = !value;
                SetProperty(ref fusemodeEnabled, value);
                if (value) Characteristic = Characteristic.FuseModel;
                DataChanged();
            }
        }

        public bool FusemodeDisabled
        {
            get
            {
                return fusemodeDisabled;
            }
            set
            {
                SetProperty(ref fusemodeDisabled, value);
            }
        }

        public bool FuseCurrentDerated
        {
            get
            {
                return fuseCurrentDerated;
            }
            set
            {
                SetProperty(ref fuseCurrentDerated, value);
            }
        }

        /// <summary>
        /// When true, the setter locks SFB off and enables and sets static and dynamic boost.
        /// DynamicBoost is set before StaticBoost while hicupEnabled still holds its old value. If
        /// hiccup was already active, the dynamic setter forces static boost on first.
        /// </summary>
        public bool HicupEnabled
        {
            get
            {
                return hicupEnabled;
            }
            set
            {
                // Hiccup also uses the static boost !
                if (value)
                {
                    SfbBoostDisable = true; 
                    FusemodeControlsEnabled = false;
                    StaticBoostDisable = false;
                    DynamicBoostDisable = false;
                    DynamicBoost = true;
                    StaticBoost = true;
                    SfbBoost = false;
                }

                HicupDisabled = !value;
                SetProperty(ref hicupEnabled, value);
                if (value) Characteristic = Characteristic.Hicup;
                DataChanged();
            }
        }

        public bool HicupDisabled
        {
            get
            {
                return hicupDisabled;
            }
            set
            {
                SetProperty(ref hicupDisabled, value);
            }
        }

        /// <summary>
        /// Cascades only in UI mode. Switching SFB on first forces static and then dynamic boost
        /// on; switching it off changes neither. In the other modes the value is stored as given.
        /// </summary>
        public bool SfbBoost
        {
            get
            {
                return sfbBoost;
            }
            set
            {
                if (UiCharacteristicsEnabled)
                {
                    // If SFB is true, dynamic and static boost needs to be on
                    if (value == true)
                    {
                        // sfbBoost is not stored yet here. The dynamic setter sees SFB still off
                        // and sets static boost on again, which leaves it unchanged.
                        StaticBoost = true;
                        DynamicBoost = true;
                    }
                }

                SetProperty(ref sfbBoost, value);
                DataChanged();                
            }
        }

        public bool SfbBoostDisable
        {
            get
            {
                return sfbBoostDisable;
            }
            set
            {
                SetProperty(ref sfbBoostDisable, value);
            }
        }

        /// <summary>
        /// InitStaticBoost and InitDynamicBoost hold the boost values recorded at the last
        /// successful Leave. Leave compares them with the current values to decide whether to check
        /// the signal outputs.
        /// </summary>
        public bool InitDynamicBoost
        {
            get
            {
                return initDynamicBoost;
            }
            set
            {
                SetProperty(ref initDynamicBoost, value);
            }
        }

        public bool InitStaticBoost
        {
            get
            {
                return initStaticBoost;
            }
            set
            {
                SetProperty(ref initStaticBoost, value);
            }
        }

        /// <summary>
        /// In UI mode, turning dynamic boost on also turns static boost on unless SFB is already
        /// on, and turning it off drops SFB. In hiccup mode, turning it on requires static boost.
        /// The signalisation view is told before the field is stored, so it receives the new
        /// dynamic value with the current static value.
        /// </summary>
        public bool DynamicBoost
        {
            get
            {
                return dynamicBoost;
            }
            set
            {
                if (UiCharacteristicsEnabled)
                {
                    // Turn on static boost if dynamic boost is turned on
                    if ((value == true) && (!SfbBoost))
                        StaticBoost = true;
                    // Example in UI mode with all boosts on: setting dynamic false first stores
                    // SFB false (no cascade when switching off), then stores dynamic false. Static
                    // boost stays on.
                    if ((value == false) && (SfbBoost == true))
                        SfbBoost = false;
                }
                if (HicupEnabled)
                {
                    // Dynamic Boost setzt Static Boost voraus
                    if (value && !StaticBoost)
                    {
                        StaticBoost = true;
                    }
                }

                // Order matters: StaticBoost may have just been changed above, so the
                // signalisation view gets the adjusted static value.
                mainViewModel.UpdateSignalisationViewBoost(StaticBoost, value);
                SetProperty(ref dynamicBoost, value);
                DataChanged();                
            }
        }

        public bool DynamicBoostDisable
        {
            get
            {
                return dynamicBoostDisable;
            }
            set
            {
                SetProperty(ref dynamicBoostDisable, value);
            }
        }

        /// <summary>
        /// In UI mode, switching static boost off also clears dynamic boost and SFB. Example with
        /// all three on: DynamicBoost=false clears SFB through its own rule, SfbBoost=false is then
        /// stored again, and static is stored false, leaving all off. In hiccup mode, turning
        /// static off clears dynamic boost.
        /// </summary>
        public bool StaticBoost
        {
            get
            {
                return staticBoost;
            }
            set
            {
                if (UiCharacteristicsEnabled)
                {
                    // If sfb is true, dynamic and static boost needs to be on
                    if ((value == false))
                    {
                        DynamicBoost = false;
                        SfbBoost = false;
                    }

                    // can not switch off static boost while SFB is on !
                    if ((value == false) && (SfbBoost == true))
                        value = true;
                }
                if (HicupEnabled)
                {
                    // Dynamic Boost setzt Static Boost voraus
                    if ((value == false) && (DynamicBoost == true))
                    {
                        DynamicBoost = false;
                    }
                }

                // The signalisation view gets the new static value with whatever dynamic value the
                // cascade above left.
                mainViewModel.UpdateSignalisationViewBoost(value, DynamicBoost);
                SetProperty(ref staticBoost, value);
                DataChanged();
            }
        }

        public bool StaticBoostDisable
        {
            get
            {
                return staticBoostDisable;
            }
            set
            {
                SetProperty(ref staticBoostDisable, value);
            }
        }

        public string DelayTime
        {
            get
            {
                return delayTime;
            }
            set
            {
                string error = string.Empty;
                string min = string.Empty;
                string max = string.Empty;

                double minValue = 0.05;
                double maxValue = 12;

                min = string.Format("{0:F2}", minValue);
                max = string.Format("{0:F2}", maxValue);

                value = mainViewModel.CutDigits(value, 2);

                if (Convert.ToDouble(value) < 0)
                {
                    value = 0.ToString();
                }

                // The validator may rewrite value through its out parameter. On failure the error
                // text is published, ErrorExist is raised and the ArgumentException lets the
                // binding reject the input, so delayTime keeps its old value.
                if (!mainViewModel.ValidateDoubleValue(out error, value, out value, min, max))
                {
                    ErrorMessage = error;
                    mainViewModel.ErrorExist = true;
                    throw new ArgumentException(this.ErrorMessage);
                }

                // Clears the shared error flag that Leave checks before closing.
                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                DataChanged();

                SetProperty(ref delayTime, value);
                DataChanged();
            }
        }

        /// <summary>
        /// Accepts whole percentages from 25 to 100. A failed check publishes the error and throws
        /// before anything is stored.
        /// </summary>
        public string FuseCurrentPercent
        {
            get
            {
                return fuseCurrentPercent;
            }
            set
            {
                string error = string.Empty;
                string min = string.Empty;
                string max = string.Empty;

                min = "25";
                max = "100";

                if (!mainViewModel.ValidateIntValue(out error, value, min, max))
                {
                    ErrorMessage = error;
                    mainViewModel.ErrorExist = true;
                    throw new ArgumentException(this.ErrorMessage);
                }

                // Derives the absolute current from the percentage and VoltageNFC and formats it
                // with "#.0". Example: 12.34 gives "12.3", and 0.5 gives ".5" because # drops a
                // leading zero. Empty input skips this and leaves the old absolute value.
                if (!string.IsNullOrEmpty(value))
                {
                    FuseCurrentAbsolut = mainViewModel.GetAbsolutCurrent(Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                DataChanged();

                SetProperty(ref fuseCurrentPercent, value);
                DataChanged();
            }
        }

        public string FuseCurrentAbsolut
        {
            get
            {
                return fuseCurrentAbsolut;
            }
            set
            {
                SetProperty(ref fuseCurrentAbsolut, value);
                DataChanged();
            }
        }

        public string FuseCurrentMin
        {
            get;
            set;
        }

        public string FuseCurrentMax
        {
            get;
            set;
        }

        public bool CurrentDerated
        {
            get
            {
                return currentDerated;
            }
            set
            {
                SetProperty(ref currentDerated, value);
            }
        }


        /// <summary>
        /// The fuse mode setter sets this true. The UI and hiccup setters set it false; clearing
        /// fuse mode alone does not.
        /// </summary>
        public bool FusemodeControlsEnabled
        {
            get
            {
                return fusemodeControlsEnabled;
            }
            set
            {
                SetProperty(ref fusemodeControlsEnabled, value);
            }
        }

        #endregion // GUI

        /// <summary>
        /// Saves only Characteristic, the three boosts and DelayTime. Mode flags, fuse current and
        /// the init boost values are not saved.
        /// </summary>
        public void SaveViewState(IDictionary<string, object> dictionary)
        {
            dictionary[nameof(Characteristic)] = Characteristic;
            dictionary[nameof(StaticBoost)] = StaticBoost;
            dictionary[nameof(DynamicBoost)] = DynamicBoost;
            dictionary[nameof(SfbBoost)] = SfbBoost;
            dictionary[nameof(DelayTime)] = DelayTime;
        }

        /// <summary>
        /// Boost values pass through their setters, so the cascade rules of whichever mode flag is
        /// currently set apply, in the order static, dynamic, SFB. DelayTime is validated and can
        /// throw if the stored or default text fails.
        /// </summary>
        public void RestoreViewState(IDictionary<string, object> dictionary)
        {
            Characteristic = GetDictionaryEntry(dictionary, nameof(Characteristic), Characteristic.UICharacteristic);
            StaticBoost = GetDictionaryEntry(dictionary, nameof(StaticBoost), false);
            DynamicBoost = GetDictionaryEntry(dictionary, nameof(DynamicBoost), false);
            SfbBoost = GetDictionaryEntry(dictionary, nameof(SfbBoost), false);
            DelayTime = GetDictionaryEntry(dictionary, nameof(DelayTime), string.Empty);
        }

        /// <summary>
        /// Casts directly. A stored value of another type throws InvalidCastException, and a stored
        /// null with a value-type T throws NullReferenceException. A missing key returns the
        /// default.
        /// </summary>
        public T GetDictionaryEntry<T>(IDictionary<string, object> dictionary, string key, T defaultValue)
        {
            if (dictionary.ContainsKey(key))
            {
                return (T)dictionary[key];
            }

            return defaultValue;
        }

        public bool BoostChanged
        {
            get
            { return boostChanged; }
            set
            { SetProperty(ref boostChanged, value); }
        }

        #endregion // Properties

        #region Method

        /// <summary>
        /// Joins the active boost labels with ", " and capitalises the first letter. With no boost
        /// active the result is an empty string.
        /// </summary>
        private string CreateLineBoostParameters()
        {
            var parts = new List<string>();

            if (StaticBoost)
            {
                parts.Add(PCLRes.TXS_SummaryStaticBoost);
            }

            if (DynamicBoost)
            {
                parts.Add(PCLRes.TXS_SummaryDynamicBoost);
            }

            if (SfbBoost)
            {
                parts.Add(PCLRes.TXS_SummarySelectiveFuses);
            }

            return StringUtils.ToUpperFirst(string.Join(", ", parts));
        }

        /// <summary>
        /// Any enum value other than the three modes gives the unknown-characteristic text.
        /// </summary>
        private string CreateLineCharacteristic(Characteristic chosenCharacteristic)
        {
            switch (chosenCharacteristic)
            {
                case Characteristic.UICharacteristic:
                    return PCLRes.TXS_SummaryUICharacteristic;
                case Characteristic.FuseModel:
                    return CreateLinesFuseMode();
                case Characteristic.Hicup:
                    return PCLRes.TXS_SummaryHiccup;
                default:
                    return PCLRes.TXS_SummaryUnknownCharacteristic;
            }
        }

        /// <summary>
        /// Returns the mode line alone when no fuse parameter differs from its default. Otherwise
        /// it adds a second line with the parameters.
        /// </summary>
        private string CreateLinesFuseMode()
        {
            var modeLine = PCLRes.TXS_SummaryFuseMode;
            var parameterLine = CreateLineFuseParameters();

            if (string.IsNullOrEmpty(parameterLine))
            {
                return modeLine;
            }

            var lines = new List<string>();
            lines.Add(modeLine);
            lines.Add(parameterLine);
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Lists only settings that differ from their defaults. Delay is compared as text with 0.1
        /// formatted "F1" in the current culture, so "0.1" matches but "0.10" is listed. Percent is
        /// compared as text with "100". A note is added when current derating is off.
        /// </summary>
        private string CreateLineFuseParameters()
        {
            var parts = new List<string>();

            if (!string.Equals(DelayTime, 0.1.ToString("F1", CultureInfo.CurrentCulture)))
            {
                parts.Add(string.Format(PCLRes.TXS_SummaryDelayTime + " = {0} {1}", DelayTime, "s"));
            }

            if (!string.Equals(FuseCurrentPercent, 100.ToString()))
            {
                parts.Add(string.Format(PCLRes.TXS_SummaryCurrent + " = {0} {1}", FuseCurrentPercent, "%"));
            }

            if (!FuseCurrentDerated)
            {
                parts.Add(PCLRes.TXS_SummaryNoCurrentDerating);
            }

            return StringUtils.ToUpperFirst(string.Join(", ", parts));
        }

        /// <summary>
        /// The four summary properties have no backing fields. They refresh in the UI only through
        /// these notifications.
        /// </summary>
        private void DataChanged()
        {
            RaisePropertyChanged(nameof(Summary));
            RaisePropertyChanged(nameof(SummaryLine));
            RaisePropertyChanged(nameof(SummaryText));
            RaisePropertyChanged(nameof(AppSummaryText));
        }

        /// <summary>
        /// The other two flags are cleared first, so their setters only update the inverse flags.
        /// The new mode then applies its boost defaults without another mode's cascade rules
        /// firing.
        /// </summary>
        private void UICharMode()
        {
            FusemodeEnabled = false;
            HicupEnabled = false;
            UiCharacteristicsEnabled = true;   
        }

        private void HiccupMode()
        {
            UiCharacteristicsEnabled = false;
            FusemodeEnabled = false;
            HicupEnabled = true;   
        }

        private void FuseMode()
        {
            UiCharacteristicsEnabled = false;
            HicupEnabled = false;
            FusemodeEnabled = true;  
        }

        /// <summary>
        /// Storing settings and close view
        /// </summary>
        private void Leave()
        {
            // With a pending validation error, nothing happens and the view stays open.
            if (!mainViewModel.ErrorExist)
            {
                Visible = false;
                bool warningExist = false;

                mainViewModel.EvalCharacteristicsView();

                // Show warning!
                if ((InitStaticBoost && !StaticBoost) || (InitDynamicBoost && !DynamicBoost))
                {
                    // Runs only when a boost that was on at the last Leave is now off. The
                    // signalisation view is updated with the new boosts, then each output's two
                    // selected values are checked against the maximum.
                    mainViewModel.UpdateSignalisationViewBoost(StaticBoost, DynamicBoost);

                    // Value valid ?
                    if (CheckMaxValue(mainViewModel.Signalisation.SelectedOut1First, mainViewModel.Signalisation.Out1ValueFirst) == false)
                        warningExist = true;
                    if (CheckMaxValue(mainViewModel.Signalisation.SelectedOut1Second, mainViewModel.Signalisation.Out1ValueSecond) == false)
                        warningExist = true;
                    if (CheckMaxValue(mainViewModel.Signalisation.SelectedOut2First, mainViewModel.Signalisation.Out2ValueFirst) == false)
                        warningExist = true;
                    if (CheckMaxValue(mainViewModel.Signalisation.SelectedOut2Second, mainViewModel.Signalisation.Out2ValueSecond) == false)
                        warningExist = true;
                    if (CheckMaxValue(mainViewModel.Signalisation.SelectedOut3First, mainViewModel.Signalisation.Out3ValueFirst) == false)
                        warningExist = true;
                    if (CheckMaxValue(mainViewModel.Signalisation.SelectedOut3Second, mainViewModel.Signalisation.Out3ValueSecond) == false)
                        warningExist = true;

                    // Any value over the limit greys the main view and shows the signal warning.
                    // Otherwise the grey state is cleared.
                    if (warningExist == true)
                    {
                        mainViewModel.Greyed = true;
                        mainViewModel.InfoMessage.Message = PCLRes.TXT_SignalWarn;
                        mainViewModel.InfoMessageView();
                    }
                    else
                        mainViewModel.Greyed = false;
                }
                else
                    mainViewModel.Greyed = false;

                // The current boost values become the baseline for the next Leave.
                mainViewModel.IsProjectLoaded = true;
                InitStaticBoost = StaticBoost;
                InitDynamicBoost = DynamicBoost;
            }
        }

        /// <summary>
        /// Checks only the Iout and PoutP selections, both against PoutMax, and passes every other
        /// selection. Example: "120" with PoutMax 100 returns false. Convert.ToInt32 throws
        /// FormatException on text such as "12.5".
        /// </summary>
        private bool CheckMaxValue(SignalisationViewModel.OutSelValue Selected, string Value)
        {
            if ((Selected == SignalisationViewModel.OutSelValue.Iout) || (Selected == SignalisationViewModel.OutSelValue.PoutP))
            {
                int i = Convert.ToInt32(Value);
                int max = mainViewModel.Signalisation.PoutMax;

                if (i > max)  // Warning!
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps true to the ON resource text and false to the OFF text.
        /// </summary>
        private string ShowOnOff(bool value)
        {
            string str = string.Empty;
            if (value == true)
                str = PCLRes.TXS_ON;
            else
                str = PCLRes.TXS_OFF;

            return str;
        }

        #endregion // Method
    }
}
