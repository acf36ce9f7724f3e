/*
 * Drives the start page, from which the user reads a connected device over NFC, starts a new
 * configuration from the device picker, or opens one. Read shows a yellow traffic light and a
 * search message, lets the main view model read the device, then loads the configuration for the
 * device's part number and copies it into the view models. NFC errors turn the light red and set
 * the shared ErrorExist flag. The TrafficLightsStart setter keeps the image path in step with the
 * light, and Leave hides the page only while no error is recorded.
 */
using System;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Quint4Configurator.Tools;
using Quint4Configurator.Model;
using Quint4Configurator.Services;
using Quint4Configurator.Properties;
using Microsoft.CSharp;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class StartPageViewModel : MvxViewModel
    {
        #region fields

        #region private members
        private MainViewModelBase mainViewModel;

        /// <summary>
        /// This is a separate ConfigurationManager instance from the config page's, but both load
        /// into the main view model's Configurator.
        /// </summary>
        private ConfigurationManager configurationManager = new ConfigurationManager(new FileHelper(null));        

        private bool readButtonEnabled;

        private bool newConfigButtonEnabled;

        private bool openConfigButtonEnabled;

        private TrafficLight trafficLightsStart;

        private string trafficLightImageStart;

        private string message;

        private bool visible;

        #endregion

        #endregion

        #region constructors

        public StartPageViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.ReadCommand = new MvxCommand(() => this.Read());
            this.ConfigNewCommand = new MvxCommand(() => this.ConfigNew());
            this.ConfigOpenCommand = new MvxCommand(() => this.ConfigOpen());
            this.ReadButtonEnabled = true;
            this.NewConfigButtonEnabled = true;
            this.OpenConfigButtonEnabled = true;
            this.InitControls();
            this.TrafficLightsStart = TrafficLight.Grey;
        }

        public StartPageViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;

            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.ReadCommand = new MvxCommand(() => this.Read());
            this.ConfigNewCommand = new MvxCommand(() => this.ConfigNew());
            this.ConfigOpenCommand = new MvxCommand(() => this.ConfigOpen());
            this.ReadButtonEnabled = true;
            this.NewConfigButtonEnabled = true;
            this.OpenConfigButtonEnabled = true;
            this.InitControls();
            // Assigning Grey through the setter also sets TrafficLightImageStart to the grey
            // picture.
            this.TrafficLightsStart = TrafficLight.Grey;            
        }

        #endregion

        private void DataChanged()
        {
            this.RaisePropertyChanged("Summary");
            this.RaisePropertyChanged("SummaryLine");
        }

        #region commands

        public ICommand LeaveCommand { get; private set; }

        public ICommand ReadCommand { get; private set; }

        public ICommand ConfigNewCommand { get; private set; }

        public ICommand ConfigOpenCommand { get; private set; }

        #endregion

        #region public properties

        public bool ReadButtonEnabled
        {
            get { return this.readButtonEnabled; }
            set 
            { 
                // The explicit notification after SetProperty fires even when the value is
                // unchanged, so the view is told on every assignment.
                this.SetProperty(ref this.readButtonEnabled, value);
                this.RaisePropertyChanged("ReadButtonEnabled");
            }
        }

        public bool NewConfigButtonEnabled
        {
            get { return this.newConfigButtonEnabled; }
            set
            {
                this.SetProperty(ref this.newConfigButtonEnabled, value);
                this.RaisePropertyChanged("NewConfigButtonEnabled");
            }
        }

        public bool OpenConfigButtonEnabled
        {
            get { return this.openConfigButtonEnabled; }
            set
            {
                this.SetProperty(ref this.openConfigButtonEnabled, value);
                this.RaisePropertyChanged("OpenConfigButtonEnabled");
            }
        }
        #endregion

        #region private methods

        private void InitControls()
        {
            
        }

        public TrafficLight TrafficLightsStart
        {
            get
            {
                return this.trafficLightsStart;
            }
            set
            {

                // The picture path is chosen before the light value is stored. A value outside
                // these four cases leaves the previous path in place.
                switch (value)
                {
                    case TrafficLight.Grey:
                        TrafficLightImageStart = "/Quint4Configurator;component/Pictures/nfc_grey.png";
                        break;
                    case TrafficLight.Green:
                        TrafficLightImageStart = "/Quint4Configurator;component/Pictures/nfc_green.png";
                        break;
                    case TrafficLight.Yellow:
                        TrafficLightImageStart = "/Quint4Configurator;component/Pictures/nfc_yellow.png";
                        break;
                    case TrafficLight.Red:
                        TrafficLightImageStart = "/Quint4Configurator;component/Pictures/nfc_red.png";
                        break;
                }
                this.RaisePropertyChanged("TrafficLightImage");
                this.SetProperty(ref this.trafficLightsStart, value);
            }
        }

        public string TrafficLightImageStart
        {
            get { return this.trafficLightImageStart; }
            set
            {
                this.SetProperty(ref this.trafficLightImageStart, value);
                this.RaisePropertyChanged("TrafficLightImageStart");
            }
        }

        public string Message
        {
            get { return this.message; }
            set { this.SetProperty(ref this.message, value); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                // Showing the page takes the main view out of tab order and whitens, greys and
                // enables it; hiding clears only the grey.
                if (value)
                {                    
                    mainViewModel.IsTabStop = false;
                    mainViewModel.Whited = true;
                    mainViewModel.Greyed = true;
                    mainViewModel.Enabled = true;
                }
                else
                {
                    mainViewModel.Greyed = false;
                }
                this.SetProperty(ref this.visible, value);
            }
            
        }

        private void Read()
        {
            try
            {
                
                // The message and light are set and announced before the main view model reads the
                // device.
                this.Message = PCLRes.TXT_SearchNFC;
                this.TrafficLightsStart = TrafficLight.Yellow;
                this.RaisePropertyChanged("Message");
                this.RaisePropertyChanged("TrafficLightsStart");
                mainViewModel.Read();
                // A read that reports failure through ErrorExist instead of throwing only turns
                // the light red; the message stays the search text.
                if (mainViewModel.ErrorExist)
                {
                    this.TrafficLightsStart = TrafficLight.Red;                  
                }
                else
                {
                    string DevicePartNumber = mainViewModel.DeviceData.PartNumber;
                    // A missing part number is raised as a ChecksumError so that it takes the
                    // catch path below: the exception's message, a red light and ErrorExist set.
                    if (string.IsNullOrEmpty(DevicePartNumber))
                    {
                        throw new NfcException(NfcError.ChecksumError);
                    }
                    // This runs only after a successful read. The configuration for the part
                    // number goes into the configurator, model values are then copied to the view
                    // models, and the main view is opened for editing and writing.
                    configurationManager.LoadDeviceConfiguration(DevicePartNumber, mainViewModel.Configurator);
                    mainViewModel.CopyFromModelToViewModel();
                    mainViewModel.IsProjectLoaded = true;
                    mainViewModel.Disabled = false;
                    mainViewModel.EnableWrite = true;
                }
                
            }
            
            catch (NfcException e)
            {
                string NoDevice = String.Empty;
                // Two statuses get localized texts, and any other NFC status shows the exception's
                // own message. Exceptions of other types are not caught here and skip the steps
                // after this block.
                if (e.Status == NfcError.NfcNotSupported)
                {
                    NoDevice = PCLRes.TX_ReaderNotConnected;
                    this.Message = NoDevice;
                }
                else if (e.Status == NfcError.NoQuint4Device)
                {
                    NoDevice = PCLRes.TX_NoQuint4Device;
                    this.Message = NoDevice;
                }
                else
                {
                    this.Message = e.Message;
                }
                this.TrafficLightsStart = TrafficLight.Red;
                mainViewModel.ErrorExist = true;
            }
            // These steps also run after a caught NFC error; Leave then keeps the page open, since
            // ErrorExist is set.
            this.mainViewModel.VisibleRead = true;
            this.mainViewModel.VisibleWrite = true;
            this.Leave();
        }

        private void ConfigNew()
        {
            // The start page hands over to the device picker, whose Visible setter whitens, greys
            // and enables the main view.
            this.Visible = false;
            this.mainViewModel.ConfigPage.Visible = true;
        }

        private void ConfigOpen()
        {
            // Opening shows the read and write controls and then leaves the page, which happens
            // only while no error is recorded.
            this.mainViewModel.VisibleRead = true;
            this.mainViewModel.VisibleWrite = true;
            this.Leave();
        }

        private void Leave()
        {
            // A recorded error, such as one left by a failed Read, keeps the start page open.
            if (!mainViewModel.ErrorExist)
            {
                this.Visible = false;
                mainViewModel.Greyed = false;

            }
        }
        #endregion
    }
}
