/*
 * Lists the devices known to the device description manager as rows for a picker. When a row with
 * a part number is chosen, it loads that device's configuration into the main view model's
 * configurator and resets the main view for editing. InitControls runs from both constructors, and
 * every selection goes through the SelectedDevice setter. The main view model is shared state: the
 * SelectedDevice and Visible setters write its greyed, whited and enabled flags directly, and
 * Leave hands control back to the start page.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Quint4Configurator.Services;
using Quint4Configurator.Tools;
using Quint4Configurator.Model;
using Quint4Configurator.Properties;
using Microsoft.CSharp;

namespace Quint4ConfiguratorPcl.ViewModel
{
    public class ConfigPageViewModel : MvxViewModel
    {

        #region private members
        private MainViewModelBase mainViewModel;

        private List<DeviceType> deviceList;

        private DeviceDescriptionManager deviceDescriptionManager = new DeviceDescriptionManager(new FileHelper(null));

        private ConfigurationManager configurationManager = new ConfigurationManager(new FileHelper(null));

        private IList<DeviceDescription> DeviceDescriptions;

        private int _SelIndex;

        private DeviceType _selectedDevice;

        private bool visible;

        #endregion

        #region constructors

        public ConfigPageViewModel()
        {
            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.InitControls();
        }

        public ConfigPageViewModel(MainViewModelBase mainViewModel)
        {
            this.mainViewModel = mainViewModel;

            this.LeaveCommand = new MvxCommand(() => this.Leave());
            this.InitControls();
            mainViewModel.Disabled = false;
            mainViewModel.Greyed = false;
        }

        #endregion

        private void DataChanged()
        {
            this.RaisePropertyChanged("Summary");
            this.RaisePropertyChanged("SummaryLine");
        }

        #region Commands

        public ICommand LeaveCommand { get; private set; }

        #endregion

        #region public properties

        public List<DeviceType> DeviceList
        {
            get { return this.deviceList; }
            set { this.SetProperty(ref this.deviceList, value); }
        }

        #endregion

        #region private methods

        private void InitControls()
        {
            DeviceDescriptions = deviceDescriptionManager.GetAllDeviceDescriptions();
            // A device with a null PartNo takes no branch in the setter that touches the main view
            // model, so this runs safely before any real selection exists.
            SelectedDevice = new DeviceType();
            DeviceList = new List<DeviceType>();
            foreach (var item in DeviceDescriptions)
            {
                DeviceType newDevice = new DeviceType();
                // PadRight(26) fills a shorter type with spaces up to 26 characters and keeps a
                // longer one whole. For example, a 10-character type gains 16 spaces.
                newDevice.Type = item.Type.PadRight(26);
                newDevice.PartNo = item.PartNumber;
                // The description joins phase, voltage and current with their localized unit
                // words. For example, phase 3, 24 V and 20 A give "3 " + phase text + ", 24 " +
                // volt text + ", 20 " + ampere text.
                newDevice.Description = item.Phase + " " +PCLRes.TXT_Phase + ", " + item.Voltage + " " +PCLRes.TXT_Volt + ", " + item.Current + " " +PCLRes.TXT_Ampere;
                DeviceList.Add(newDevice);
            }
            // -1 starts the list with no row selected.
            SelIndex = -1;
        }

        public int SelIndex
        {
            get
            {
                return this._SelIndex;
            }
            set
            {
                this.SetProperty(ref this._SelIndex, value);
            }
        }

        public ConfigPageViewModel.DeviceType SelectedDevice
        {
            get
            {
                return _selectedDevice;
            }
            set
            {
                // The raw value, null included, is stored and returned by the getter; the null
                // replacement below only guards the part-number test.
                this._selectedDevice = value;
                
                if (value == null)
                {
                    value = new DeviceType();
                }
                // The steps run in this order: settings are cleared, the configuration for this
                // part number is loaded into the configurator model, and only then are the model
                // values copied into the view models. The flags that follow open the main view for
                // reading, writing and editing, with no message, no error and a grey traffic
                // light.
                if (value.PartNo != null)
                {
                    mainViewModel.ClearKMATSettings();
                    configurationManager.LoadDeviceConfiguration(value.PartNo, mainViewModel.Configurator);
                    mainViewModel.CopyFromModelToViewModel();
                    Visible = false;
                    mainViewModel.Greyed = false;
                    mainViewModel.Whited = false;
                    mainViewModel.Disabled = false;
                    mainViewModel.EnableWrite = true;
                    mainViewModel.IsProjectLoaded = true;
                    mainViewModel.VisibleRead = true;
                    mainViewModel.VisibleWrite = true;
                    mainViewModel.Message = "";
                    mainViewModel.ErrorExist = false;
                    mainViewModel.TrafficLights = TrafficLight.Grey;
                }
                this.RaisePropertyChanged(() => SelectedDevice);
            }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { 
                // Showing this page whitens, greys and enables the main view; hiding clears only
                // the grey, so Whited and Enabled keep their values.
                if (value)
                    {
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

        private void Leave()
        {
            // While the main view model records an error, the page stays open and the start page
            // is not shown.
            if (!mainViewModel.ErrorExist)
            {
                Visible = false;
                mainViewModel.StartPage.Visible = true;
            }
        }
        #endregion

        #region types

        public class Product
        {
            public string Name { get; set; }
            public string ArtNo { get; set; }
        }

        public class DeviceType
        {
            public string Type { get; set; }

            public string Description { get; set; }

            public string PartNo { get; set; }
        }

        #endregion
    }
}
