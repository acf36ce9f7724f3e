/*
 * Holds the device's output-voltage settings as strings in the current culture and keeps them
 * consistent. Each validated setter checks its value through the main view model. On a failed
 * check it sets ErrorMessage and the shared ErrorExist flag and throws ArgumentException before
 * storing, so a rejected value never replaces the accepted one. ParallelMode writes a voltage-drop
 * preset chosen from the device's rated voltage and current, and FrontPanelSwitchLocked pins the
 * minimum and maximum to the nominal voltage. Setters end with DataChanged so the summary texts,
 * computed on every read, are refreshed.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Quint4Configurator.Tools;
using Quint4Configurator.Model;
using Quint4Configurator.Properties;
using Microsoft.CSharp;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class OutputVoltageViewModel : MvxViewModel
    {
        #region constructors and members

        private MainViewModelBase mainViewModel;

        private bool parallelMode;

        private string outputVoltageNFC;

        private string errorMessage;

        private string outputVoltageNom;

        private string outputVoltageMin;

        private string outputVoltageMax;

        private string outputVoltageDrop;        

        private bool voltageDropEnabled;

        private bool frontPanelSwitchLocked;

        private string outputVoltageDefaultMin;

        private string outputVoltageDefaultMax;

        private bool visible;
        
        public OutputVoltageViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
        }

        public OutputVoltageViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            // The command passes its string parameter unchanged to the main view model's
            // ShowDetailsPage.
            this.DetailsCommand = new MvxCommand<string>((data) => this.ShowDetailsPage(data));
            this.LeaveCommand = new MvxCommand(() => this.Leave());

            // This runs after mainViewModel is assigned because the ParallelMode setter reads the
            // device data. It also writes the non-parallel drop preset through the validated
            // OutputVoltageDrop setter: -0.05 for a 1 V, 15 A device and -0.1 otherwise.
            this.ParallelMode = false;
        }

        private void ShowDetailsPage(string data)
        {
            this.mainViewModel.ShowDetailsPage(data);
        }


        #endregion

        #region Commands

        public ICommand DetailsCommand { get; private set; }

        public ICommand LeaveCommand { get; private set; }

        #endregion

        #region public members

        /// <summary>
        /// SummaryLine and SummaryText join the same freshly computed Summary list, one with commas
        /// and one with line breaks, so both change whenever Summary does.
        /// </summary>
        public string SummaryLine
        {
            get
            {
                return String.Join(", ", this.Summary);
            }
        }

        public string SummaryText
        {
            get
            {
                return String.Join(Environment.NewLine, this.Summary);
            }
        }

        public string AppSummaryText
        {
            get
            {
                // The nominal voltage is rounded by the main view model and shown with one
                // decimal, so 24 gives 24.0 after the localized label. The advanced-parameter line
                // goes to AppSummaryBuilder together with it.
                double outputVoltageNFCroundValue = mainViewModel.RoundDoubleValue(this.OutputVoltageNFC);
                string outputVoltageSummaryLine = String.Format(PCLRes.TXS_SummaryOutputVoltage + " = {0:F1} {1}", outputVoltageNFCroundValue, "V");
                string advancedParametersSummaryLine = CreateSummaryAdvancedParameters();
                return AppSummaryBuilder.Build(outputVoltageSummaryLine, advancedParametersSummaryLine);
            }
        }

        /// <summary>
        /// Voltage drop appears only when it differs from both presets that ParallelMode sets.
        /// </summary>
        private string CreateSummaryAdvancedParameters()
        {
            IList<string> parameters = new List<string>();
            if (this.ParallelMode) parameters.Add(PCLRes.TXS_SummaryParallelMode);
            if (this.FrontPanelSwitchLocked) parameters.Add(PCLRes.TXS_SummaryButtonsDisabled);

            // A device with a 1 V output rating and 15 A current uses the presets -0.25 and -0.05;
            // all other devices use -0.5 and -0.1. The drop is compared as a number, as in Summary,
            // since it is formatted "{0:F2}" after a read and by ToString after ParallelMode.
            double drop = Convert.ToDouble(this.OutputVoltageDrop);
            if (mainViewModel.DeviceData.outputVoltage == 1 && mainViewModel.DeviceData.outputCurrent == 15)
            {
                if (drop != -0.25)
                {
                    if (drop != -0.05)
                    {
                        parameters.Add(String.Format(PCLRes.TXS_SummaryVoltageDrop + " = {0} {1}", this.OutputVoltageDrop, "V"));
                    } 
                }
            }
            else
            {
                if (drop != -0.5)
                {
                    if (drop != -0.1)
                    {
                        parameters.Add(String.Format(PCLRes.TXS_SummaryVoltageDrop + " = {0} {1}", this.OutputVoltageDrop, "V"));
                    } 
                }
            }

            // The joined list is empty when no flag is set and the drop matches a preset; either
            // way it passes through StringUtils.ToUpperFirst.
            return StringUtils.ToUpperFirst(String.Join(", ", parameters));
        }

        /// <summary>
        /// Urcuje obsah Summary v jednotlivych ramecich programu
        /// </summary>
        public List<string> Summary
        {
            get
            {
                // The list is built anew on each read: the nominal-voltage line first, then the
                // parallel-mode and button-lock lines when their flags are set, then a drop line
                // when the drop matches neither preset of the device.
                List<string> Summary = new List<string>();
                string temp = string.Empty;
                double OutputVoltageNFCUI = 0;

                OutputVoltageNFCUI = Convert.ToDouble(this.OutputVoltageNFC);
                // A null voltage converts to 0 and, like any value not above 0, yields the label
                // with no number. A value of 24 gives "24.00 V" in a culture that uses a decimal
                // point.
                if (OutputVoltageNFCUI > 0)
                {
                    temp = PCLRes.TXS_OutputVoltage + " : " + OutputVoltageNFCUI.ToString("#.00") + " V";
                }
                else
                {
                    temp = PCLRes.TXS_OutputVoltage + " : ";
                }
                 Summary.Add(temp);

                if (this.ParallelMode == true)
                {
                    Summary.Add(PCLRes.TXS_ParalelMode);
                }

                if (this.FrontPanelSwitchLocked == true)
                {
                    Summary.Add(PCLRes.TXS_ButtonLock);
                }

                //pokud je vybrano cinne pouzivani (beneath nominal load)              
                #region BeneathLoadVoltage - zakladni
                double BeneathLoadVoltageUI = Convert.ToDouble(this.OutputVoltageDrop);
                // This follows the same rule as CreateSummaryAdvancedParameters but formats with
                // two decimals. For a 24 V device, a drop of -0.3 adds a line ending "-0.30 V",
                // while -0.5 or -0.1 adds nothing.
                if (mainViewModel.DeviceData.outputVoltage == 1 && mainViewModel.DeviceData.outputCurrent == 15)
                {
                    if (BeneathLoadVoltageUI != -0.25 && BeneathLoadVoltageUI != -0.05)
                    {
                        double BeneathLoadVoltage = Convert.ToDouble(this.OutputVoltageDrop);

                        temp = PCLRes.TXS_VoltageDrop + ": " + String.Format("{0:F2}", BeneathLoadVoltage) + " V";
                        Summary.Add(temp);
                    }
                }
                else
                {
                    if (BeneathLoadVoltageUI != -0.5 && BeneathLoadVoltageUI != -0.1)
                    {
                        double BeneathLoadVoltage = Convert.ToDouble(this.OutputVoltageDrop);

                        temp = PCLRes.TXS_VoltageDrop + ": " + String.Format("{0:F2}", BeneathLoadVoltage) + " V";
                        Summary.Add(temp);
                    }
                }                
                #endregion

                return Summary;
            }
        }

        private void DataChanged()
        {
            this.RaisePropertyChanged("Summary");
            this.RaisePropertyChanged("SummaryLine");
            this.RaisePropertyChanged("SummaryText");
            this.RaisePropertyChanged("AppSummaryText");
        }

        public bool ParallelMode
        {
            get { return this.parallelMode; }
            set
            {
                // The preset is written before the flag is stored, so ParallelMode still reads its
                // old value while the drop is validated. Both presets lie inside the -0.5 to 0.5
                // range the drop setter checks. Assigning the same flag again still rewrites the
                // preset and discards any drop the user edited.
                if (value)
                {
                    if (mainViewModel.DeviceData.outputVoltage == 1 && mainViewModel.DeviceData.outputCurrent == 15)
                    {
                        this.OutputVoltageDrop = (-0.25).ToString(); // -0,25V
                    }
                    else
                    {
                        this.OutputVoltageDrop = (-0.5).ToString(); // -0,5V
                    }
                }
                else
                {
                    if (mainViewModel.DeviceData.outputVoltage == 1 && mainViewModel.DeviceData.outputCurrent == 15)
                    {
                        this.OutputVoltageDrop = (-0.05).ToString(); // -0,05V
                    }
                    else
                    {
                        this.OutputVoltageDrop = (-0.1).ToString(); // -0,1V
                    }
                }
                this.SetProperty(ref this.parallelMode, value);
                this.DataChanged();
            }
        }

        public string OutputVoltageNFC
        {
            get
            {
                return this.outputVoltageNFC;
            }
            set
            {
                string error = "";
                // CutDigits with 2 runs first, and ValidateDoubleValue returns the value through
                // its out parameter, which replaces the input from here on.
                value = mainViewModel.CutDigits(value, 2);
                if (!mainViewModel.ValidateDoubleValue(out error, value, out value, this.OutputVoltageNFCMin, this.OutputVoltageNFCMax))
                {
                    this.ErrorMessage = error;
                    mainViewModel.ErrorExist = true;
                    // Throwing before SetProperty keeps the last accepted voltage, and the
                    // ErrorExist flag left set makes Leave keep the page open.
                    throw new ArgumentException(this.ErrorMessage);
                }

                // An empty result skips the dependent updates and leaves ErrorExist and
                // ErrorMessage as they were, but is still stored below.
                if (!string.IsNullOrEmpty(value))
                {
                    // With the buttons locked, minimum and maximum follow the nominal voltage.
                    // Their setters validate against their own ranges and may throw, in which case
                    // the new nominal voltage is not stored either.
                    if (FrontPanelSwitchLocked)
                    {
                        OutputVoltageMin = value;
                        OutputVoltageMax = value;
                    }
                    mainViewModel.UpdateSignalisationViewVoltage(Convert.ToDouble(value));
                    mainViewModel.UpdateCharacteristicsViewVoltage(Convert.ToDouble(value));
                    mainViewModel.ErrorExist = false;
                    this.ErrorMessage = "";
                    DataChanged();
                }

               
                this.SetProperty(ref this.outputVoltageNFC, value);
                DataChanged();
            }
        }

        public string OutputVoltageNFCMin { get; set; }

        public string OutputVoltageNFCMax { get; set; }

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            set 
            { 
                this.SetProperty(ref this.errorMessage, value);
                this.DataChanged();
            }
        }

        public string OutputVoltageNom
        {
            get { return this.outputVoltageNom; }
            set{ 
                this.SetProperty(ref this.outputVoltageNom, value);
                DataChanged();
            }
        }

        public string OutputVoltageMin
        {
            get { return this.outputVoltageMin; }
            set
            {
                string error = "";
                // The value is checked against OutputVoltageMinMin and OutputVoltageMinMax.
                // Success clears the shared ErrorExist flag, even when another field set it.
                if (!mainViewModel.ValidateDoubleValue(out error, value, out value, this.OutputVoltageMinMin, this.OutputVoltageMinMax))
                {
                    this.ErrorMessage = error;
                    mainViewModel.ErrorExist = true;
                    throw new ArgumentException(this.ErrorMessage);
                }
                else
                {
                    mainViewModel.ErrorExist = false;
                    this.ErrorMessage = "";
                }
                this.SetProperty(ref this.outputVoltageMin, value);
                DataChanged();
            }
        }

        public string OutputVoltageMinMin { get; set; }

        public string OutputVoltageMinMax { get; set; }

        public string OutputVoltageMax
        {
            get { return this.outputVoltageMax; }
            set
            { 
                string error = "";
                // This follows the same pattern as OutputVoltageMin, using the OutputVoltageMaxMin
                // and OutputVoltageMaxMax bounds.
                if (!mainViewModel.ValidateDoubleValue(out error, value, out value, this.OutputVoltageMaxMin, this.OutputVoltageMaxMax))
                {
                    this.ErrorMessage = error;
                    mainViewModel.ErrorExist = true;
                    throw new ArgumentException(this.ErrorMessage);
                }
                else
                {
                    mainViewModel.ErrorExist = false;
                    this.ErrorMessage = "";
                }
                this.SetProperty(ref this.outputVoltageMax, value);
                DataChanged();
            }
        }

        public string OutputVoltageMaxMin { get; set; }

        public string OutputVoltageMaxMax { get; set; }

        public string OutputVoltageDrop
        {
            get { return this.outputVoltageDrop; }
            set{
                string error = String.Empty;
                string lower = String.Empty;
                string upper = String.Empty;

                // The drop range is fixed at -0.5 to 0.5 V for every device, written as strings in
                // the current culture because ValidateDoubleValue takes its bounds as strings.
                lower = (-0.5).ToString();
                upper = (0.5).ToString();

                value = mainViewModel.CutDigits(value, 2);

                if (!mainViewModel.ValidateDoubleValue(out error, value, out value, lower, upper))
                {
                    this.ErrorMessage = error;
                    mainViewModel.ErrorExist = true;
                    throw new ArgumentException(this.ErrorMessage);
                }
                else
                {
                    mainViewModel.ErrorExist = false;
                    this.ErrorMessage = "";
                }

                DataChanged();
                this.SetProperty(ref this.outputVoltageDrop, value);
                DataChanged();
            }
        }

        public bool VoltageDropEnabled
        {
            get { return this.voltageDropEnabled; }
            set{ 
                this.SetProperty(ref this.voltageDropEnabled, value);
                DataChanged();
            }
        }

        public bool FrontPanelSwitchLocked
        {
            get { return this.frontPanelSwitchLocked; }
            set
            {
                // Locking copies the nominal voltage into minimum and maximum, so 24 pins both to
                // 24; unlocking restores the stored defaults. Both go through validated setters,
                // so a value outside their ranges throws and the flag keeps its old value.
                if (value)
                {
                    OutputVoltageMin = OutputVoltageNFC;
                    OutputVoltageMax = OutputVoltageNFC;                    
                }
                else
                {
                    OutputVoltageMin = OutputVoltageDefaultMin;
                    OutputVoltageMax = OutputVoltageDefaultMax;                    
                }
                this.SetProperty(ref this.frontPanelSwitchLocked, value);
                DataChanged();
            }
        }

        public string OutputVoltageDefaultMin
        {
            get { return this.outputVoltageDefaultMin; }
            set { 
                this.SetProperty(ref this.outputVoltageDefaultMin, value);
                DataChanged();
            }
        }

        public string OutputVoltageDefaultMax
        {
            get { return this.outputVoltageDefaultMax; }
            set{ 
                this.SetProperty(ref this.outputVoltageDefaultMax, value);
                DataChanged();
            }
        }      
        #endregion
        public bool Visible
        {
            get { return this.visible; }
            set 
            {
                // Summary is announced as changed on every assignment, before the flag itself is
                // stored.
                base.RaisePropertyChanged("Summary");
                this.SetProperty(ref this.visible, value); 
            }
        }

        /// <summary>
        /// Only when no error is recorded does leaving hide the page, have the main view model
        /// evaluate the output-voltage view, ungrey the main view and mark a project as loaded.
        /// </summary>
        private void Leave()
        {if (!mainViewModel.ErrorExist)
           {
                this.Visible = false;
                mainViewModel.EvalOutputVoltageView();
                mainViewModel.Greyed = false;
                mainViewModel.IsProjectLoaded = true;             
            }                   
        }
            
    }
}
