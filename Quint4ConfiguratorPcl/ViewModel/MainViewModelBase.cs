/*
 * Central MVVM view model of a power-supply configuration tool. It owns the page view models,
 * mirrors configurator events into bindable properties, and moves parameter values both ways
 * between those pages and an IPowerSupplyConfigurator. Reading starts with Read; the pages are
 * then filled when the configurator raises NfcTagDetected, which calls CopyFromModelToViewModel
 * and its Fill methods to turn raw parameter codes into display strings and selections. Writing
 * goes through Write, whose Eval methods convert the edited strings back into parameters before
 * WriteNfc runs. The Greyed, Disabled and IsProjectLoaded setters cascade into Enabled, EnableRead
 * and EnableWrite, so the order of those assignments decides the final button state. Validators,
 * analog gain/offset conversions, part-number and type-name lookups, and the KMAT reset, which
 * derives a whole parameter set from an order number, are shared by the pages.
 */
namespace Quint4ConfiguratorPcl.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using Quint4Configurator.Model;
    using Quint4Configurator.Properties;
    using Quint4Configurator.Services;

    public class MainViewModelBase : MvxViewModel
    {
        /// <summary>
        /// Number of 4-byte blocks that MemDumpData reads from the configurator's debug buffer.
        /// Together with BlockSize it fixes the dump at 128 × 4 = 512 bytes. A shorter buffer makes
        /// Buffer.BlockCopy throw, which MemDumpData catches and turns into a null result.
        /// </summary>
        private const int NumberOfBlocks = 128;
        /// <summary>
        /// Bytes copied per dump line. The format string in MemDumpData names elements 0 to 3
        /// explicitly, so the line layout does not follow this constant by itself.
        /// </summary>
        private const int BlockSize = 4;
        /// <summary>
        /// Leading text of the type name built by GetPsuType; every later segment is appended after
        /// it and ends with a slash.
        /// </summary>
        private const string Quint4PowerSupply = "QUINT4-PS/";
        /// <summary>
        /// Written unconditionally to Parameters.VoltageDropActivation by EvalOutputVoltageView, so
        /// every write from this view model sets that flag to true.
        /// </summary>
        private const bool VoltageDropActivationValue = true;
        /// <summary>
        /// Read sets this flag and Write clears it. configurator_NfcTagDetected copies model data
        /// into the pages only while it is true, so a tag event after a write does not overwrite
        /// the values the user just edited.
        /// </summary>
        private bool isReadCommand = false;
        /// <summary>
        /// Set to true by ReadPassword before the configurator's password read starts.
        /// </summary>
        private bool isReadPasswordCommand = false;

        /// <summary>
        /// Static, so one HttpClient is shared by every instance in the process. It reaches the
        /// download service only through the httpClient wrapper below.
        /// </summary>
        private static HttpClient client = new HttpClient();
        
        /// <summary>
        /// Static wrapper around the shared client. Static initializers complete before any
        /// instance is created, so the wrapper already exists when downloadCenter is initialized
        /// for each instance.
        /// </summary>
        private static IHttpClient httpClient = new HttpClientWrapper(client);

        /// <summary>
        /// Per-instance download service built on the shared wrapper. ShowDataSheet passes it to a
        /// new DataSheetManager on each call.
        /// </summary>
        private DownloadCenterService downloadCenter = new DownloadCenterService(httpClient);

        private string kmat_OrderNo;
        private string kmat_Parameter;

        /// <summary>
        /// Backing field for Message. The configurator's MessageChanged handler and every catch
        /// block in this class write through the Message setter, so the most recent status or error
        /// replaces the previous one.
        /// </summary>
        private string message;

        /// <summary>
        /// Latches to true once Message receives the NFC timeout text. The Message setter never
        /// resets it, so only a direct assignment to IsTimeout clears it.
        /// </summary>
        private bool isTimeout = false;

        private string dataPath;

        /// <summary>
        /// Backing field for TrafficLights. Its setter also picks the matching image path, so color
        /// and image stay consistent only when the color is changed through the property.
        /// </summary>
        private TrafficLight trafficLights;

        /// <summary>
        /// Picture source for Traffic Lights, Same States as TrafficLights.
        /// </summary>
        private string trafficLightImage;

        /// <summary>
        /// true if data read over CAN.
        /// </summary>
        private bool isDataRead;

        /// <summary>
        /// true if set to Factory values correct.
        /// </summary>
        private bool isFactorySet;

        /// <summary>
        /// true if project successfully loaded.
        /// </summary>
        private bool isProjectLoaded;

        /// <summary>
        /// Grey the other views if another view is open
        /// </summary>
        private bool greyed;
        /// <summary>
        /// Backing field for Whited. Unlike greyed, no logic in this class reads it or cascades
        /// from it.
        /// </summary>
        private bool whited;

        /// <summary>
        /// Disables the Communication Buttons READ and WRITE
        /// Whenever a Dialog or the Preferences Page is shown, the buttons must not trigger Communication
        /// </summary>
        private bool disableRead;

        /// <summary>
        /// Disables the communication button WRITE_PSU
        /// </summary>
        private bool disableWrite;

        /// <summary>
        /// Complete disabled GUI, configuration data is only displayed
        /// </summary>
        private bool disabled;

        /// <summary>
        /// Enable the GUI for user input
        /// </summary>
        private bool enabled;

        /// <summary>
        /// Tab can be set
        /// </summary>
        private bool isTabStop;

        /// <summary>
        /// enables the WRITE_PSU Button - if data read, one possibility, to overwrite CAN-Data for all Devices
        /// Hide the Line
        /// </summary>
        private bool enableWrite;

        /// <summary>
        /// Enables the READ_PSU button for CAN communication
        /// </summary>
        private bool enableRead;

        /// <summary>
        /// make WRute_PSU Button invisible
        /// </summary>
        private bool visibleWrite;

        /// <summary>
        /// make Read_PSU Button invisible
        /// </summary>
        private bool visibleRead;

        /// <summary>
        /// an error occured - show the exceptions
        /// </summary>
        private bool errorExist;

        /// <summary>
        /// The device has a Write_Memory_Dump - the Write_Memory_Dump Votering can be enabled
        /// </summary>
        private bool writeMemDump;

        private string greyedColor;

        private string greyedMargin;

        /// <summary>
        /// Backing field for ProductName. ProductName and the two product fields below have setters
        /// that also push the value to the Information page.
        /// </summary>
        private string productName;

        private string productCopyright;

        private string productBuild;

        private string uriDescription;

        /// <summary>
        /// Backing field for DevicePassword. FillDeviceDataView fills it from the six stored
        /// password parameters through getPassword.
        /// </summary>
        private string devicePassword;

        /// <summary>
        /// Backing field for WritingAllowed. FillDeviceDataView sets it from the device's
        /// protection flag. EvalDeviceDataView sets it to false after storing a password.
        /// </summary>
        private bool writingAllowed;

        /// <summary>
        /// Backing field for DataSheetUrl. Every assignment through the property also raises
        /// DataSheetUrlChanged.
        /// </summary>
        private string dataSheetUrl;

        /// <summary>
        /// Article table searched by FindBy_KmatArticleNr. It stays null until InitInfos runs.
        /// </summary>
        private List<Article.Info> infos;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModelBase"/> class.
        /// Constructor for View.
        /// </summary>
        public MainViewModelBase(IPowerSupplyConfigurator configurator)
        {
            // The configurator is stored before any subscription, so the lambdas below, which
            // capture the constructor argument, and the later methods, which read
            // this.Configurator, both start from the same object.
            this.Configurator = configurator;

            this.PasswordProtectionCleared = false;
            this.PasswordProtectionSet = false;

            // Read itself never copies data into the pages. That happens only in this handler, and
            // only after a Read has set isReadCommand.
            configurator.NfcTagDetected += this.configurator_NfcTagDetected;
            // Each handler copies the configurator's current value into the matching bindable
            // property. This way the setter side effects (timeout latch, image choice, enable
            // cascade) also run for changes that start in the configurator.
            configurator.MessageChanged += (s, e) => { this.Message = configurator.Message; };

            configurator.TrafficLightChanged += (s, e) => { this.TrafficLights = configurator.TrafficLight; };
            configurator.IsProjectLoadedChanged += (s, e) => { this.IsProjectLoaded = configurator.IsProjectLoaded; };
            // Assigned after the subscriptions, so the IsProjectLoaded setter sets Disabled to
            // true and EnableWrite to false for a fresh instance before the configurator reports
            // anything.
            this.IsProjectLoaded = false;
            
            // Each page view model receives this instance so it can call the shared validators and
            // state. The ProductName, ProductCopyright and ProductBuild setters dereference
            // Information, so none of them may run before this block.
            this.StartPage = new StartPageViewModel(this);
            this.ConfigPage = new ConfigPageViewModel(this);
            this.DeviceData = new DeviceDataViewModel(this);
            this.Characteristic = new CharacteristicViewModel(this);
            this.OutputVoltage = new OutputVoltageViewModel(this);
            this.ControlInput = new ControlInputViewModel(this);
            this.Signalisation = new SignalisationViewModel(this);
            this.Settings = new SettingsViewModel(this);
            this.Password = new PasswordViewModel(this);
            this.Information = new InformationViewModel(this);
            this.InfoMessage = new MessageViewModel(this);
            this.FactorySet = new FactorySetViewModel(this);

            // The commands run Read and Write synchronously on the invoking thread. An
            // NfcException rethrown by Read propagates out of the command.
            this.ReadCommand = new MvxCommand(() => { this.Read(); });
            this.WriteCommand = new MvxCommand(() => { this.Write(); });
            this.CharacteristicsCommand = new MvxCommand(() => { this.CharacteristicsView(); });
            this.DeviceDataCommand = new MvxCommand(() => { this.DeviceDataView(); });
            this.SignalisationCommand = new MvxCommand(() => { this.SignalisationView(); });
            this.OutputVoltageCommand = new MvxCommand(() => { this.OutputVoltageView(); });
            this.ControlInputCommand = new MvxCommand(() => { this.ControlInputView(); });
            this.SettingsCommand = new MvxCommand(() => { this.SettingsView(); });
            this.InformationCommand = new MvxCommand(() => { this.InformationView(); });
            this.HomePageCommand = new MvxCommand(() => { this.ShowHomePage(); });
            // The async lambda becomes an async void delegate. ShowDataSheet catches its own
            // exceptions, so failures surface only through Message and the trace log.
            this.ShowDataSheetCommand = new MvxCommand(async () => await this.ShowDataSheet());

            // These assignments follow IsProjectLoaded = false. As a result, Greyed = false turns
            // Enabled and EnableRead back on while Disabled stays true, so reordering these lines
            // changes the initial button state.
            this.EnableWrite = false;
            this.Greyed = false;
            this.TrafficLights = TrafficLight.Grey;
            this.IsDataRead = false;
            this.IsTabStop = false;
            // The start page is the only page made visible here. The other pages keep the
            // visibility their own constructors give them.
            this.StartPage.Visible = true;
        }

        /// <summary>
        /// Assigns no Configurator and subscribes to no configurator events. Configurator must be
        /// set through its public property before any Read, Write, Fill, Eval or KMAT method runs,
        /// and tag, message, light and project-loaded changes are then not mirrored.
        /// </summary>
        public MainViewModelBase()
        {
            // Runs the same setter cascade as the other constructor, but before the page view
            // models exist. The cascade touches only flags on this instance, not the pages, so
            // this position works.
            this.IsProjectLoaded = false;
            this.PasswordProtectionCleared = false;
            this.PasswordProtectionSet = false;

            this.StartPage = new StartPageViewModel(this);
            this.ConfigPage = new ConfigPageViewModel(this);
            this.DeviceData = new DeviceDataViewModel(this);
            this.Characteristic = new CharacteristicViewModel(this);
            this.OutputVoltage = new OutputVoltageViewModel(this);
            this.ControlInput = new ControlInputViewModel(this);
            this.Signalisation = new SignalisationViewModel(this);
            this.Settings = new SettingsViewModel(this);
            this.Password = new PasswordViewModel(this);
            this.Information = new InformationViewModel(this);
            this.InfoMessage = new MessageViewModel(this);
            this.FactorySet = new FactorySetViewModel(this);

            // Same command wiring as the configurator constructor. The page toggles work without a
            // configurator, but Read, Write and ShowDataSheet reach into Configurator or
            // DeviceData.
            this.ReadCommand = new MvxCommand(() => { this.Read(); });
            this.WriteCommand = new MvxCommand(() => { this.Write(); });
            this.CharacteristicsCommand = new MvxCommand(() => { this.CharacteristicsView(); });
            this.DeviceDataCommand = new MvxCommand(() => { this.DeviceDataView(); });
            this.SignalisationCommand = new MvxCommand(() => { this.SignalisationView(); });
            this.OutputVoltageCommand = new MvxCommand(() => { this.OutputVoltageView(); });
            this.ControlInputCommand = new MvxCommand(() => { this.ControlInputView(); });
            this.SettingsCommand = new MvxCommand(() => { this.SettingsView(); });
            this.InformationCommand = new MvxCommand(() => { this.InformationView(); });
            this.HomePageCommand = new MvxCommand(() => { this.ShowHomePage(); });
            this.ShowDataSheetCommand = new MvxCommand(async () => await this.ShowDataSheet());

            this.EnableWrite = false;
            this.Greyed = false;
            this.TrafficLights = TrafficLight.Grey;
            this.IsDataRead = false;
            this.IsTabStop = false;
            this.StartPage.Visible = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Shared model that every Fill, Eval, validation and KMAT method reads and writes.
        /// Replacing it after construction does not move the NfcTagDetected, MessageChanged,
        /// TrafficLightChanged and IsProjectLoadedChanged subscriptions, which stay on the object
        /// passed to the constructor.
        /// </summary>
        public IPowerSupplyConfigurator Configurator { get; set; }

        /// <summary>
        /// Wraps ShowDataSheet, which looks up the datasheet for the current DeviceData.PartNumber.
        /// </summary>
        public IMvxCommand ShowDataSheetCommand { get; private set; }

        /// <summary>
        /// Each ShowDataSheet call overwrites this with a fixed value before creating the
        /// DataSheetManager.
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// Set by ShowDataSheet to DeviceData.PartNumber. The not-found message uses it, so after a
        /// failure it names the part that was requested.
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// ShowDataSheet uses only the first two characters. A value shorter than two characters
        /// makes Substring throw, which lands in the generic catch and shows the unexpected-error
        /// text.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Guards the one-time notice that FillSignalisationView shows for the input-voltage
        /// condition. Nothing in this class resets it, so the notice appears at most once per
        /// instance.
        /// </summary>
        public bool InfoMessageAlreadyViewed { get; set; }

        /// <summary>
        /// Plain auto-property with no cascade. It does not affect Enabled or any of the button
        /// flags.
        /// </summary>
        public bool MainViewDisabled
        {
            get; set;
        }

        public bool PasswordProtectionCleared { get; set; }

        public bool PasswordShowChangeMsg { get; set; }

        public bool PasswordProtectionSet { get; set; }

        /// <summary>
        /// Copies all the Epm parameter set by the user from the ViewModel to the Model
        /// </summary>
        public void CopyFromViewModelToModel()
        {
            // Order matters. Device mark and password are written first, then output voltage,
            // characteristics, signalisation and control input each overwrite their own
            // parameters. A failure stops the remaining steps but leaves the earlier parameters
            // already changed in the configurator.
            try
            {
                this.EvalDeviceDataView();
                
                this.EvalOutputVoltageView();

                this.EvalCharacteristicsView();
                this.EvalSignalisationView();
                this.EvalControlInputView();
            }
            catch (Exception ex)
            {
                // The error is shown and the light set to red, then the exception is rethrown.
                // Write's own catch receives it, so WriteNfc is skipped.
                this.Message = ex.Message;
                this.TrafficLights = TrafficLight.Red;
                throw;
            }
        }

        /// <summary>
        /// Copies all the Epm parameter set by the user from the Model to the ViewModel
        /// </summary>
        public void CopyFromModelToViewModel()
        {
            try
            {
                // FillDeviceDataView must run first: it stores variants and outputVoltage on
                // DeviceData, and the next two lines read them.
                this.FillDeviceDataView();
                int variants = this.DeviceData.variants;
                // Installs the per-voltage limits of the three output-voltage parameters before
                // FillOutputVoltageView turns those limits into its min/max strings.
                this.SetIndividualVoutValues(this.DeviceData.outputVoltage, variants);
                this.FillOutputVoltageView();
                // FillSignalisationView copies StaticBoost and DynamicBoost from the
                // characteristics page, so it has to follow FillCharacteristicsView.
                this.FillCharacteristicsView();
                this.FillSignalisationView();
                this.FillControlInputView();
            }
            catch (Exception ex)
            {
                // Unlike CopyFromViewModelToModel, this catch does not rethrow. The pages keep
                // whatever the earlier steps filled in, and the caller learns of the failure only
                // through Message and the red light.
                this.Message = ex.Message;
                this.TrafficLights = TrafficLight.Red;
            }
        }

        public string SystemLanguage { get; set; }

        /// <summary>
        /// Empty virtual hook that does nothing in this class. A derived class decides what the
        /// given data is and how it is shown.
        /// </summary>
        public virtual void ShowDetailsPage(string data)
        {
        }

        /// <summary>
        /// Builds a text report from the Summary lists of five pages. Each section starts with the
        /// localized page title between five asterisks and ends with a two-space spacer line. The
        /// Settings, Information and password pages are not included.
        /// </summary>
        public List<string> LoggingData
        {
            get
            {
                // Any exception while collecting the summaries makes the getter return null after
                // reporting through Message, so callers must check for null.
                try
                {
                    List<string> data = new List<string>();

                    data.Add("*****" + PCLRes.TXS_DeviceData + "*****");
                    data.AddRange(this.DeviceData.Summary);
                    data.Add("  ");
                    data.Add("*****" + PCLRes.TXS_OutputVoltage + "*****");
                    data.AddRange(this.OutputVoltage.Summary);
                    data.Add("  ");
                    data.Add("*****" + PCLRes.TXS_ControlInput + "*****");
                    data.AddRange(this.ControlInput.Summary);
                    data.Add("  ");
                    data.Add("*****" + PCLRes.TX_Characteristics + "*****");
                    data.AddRange(this.Characteristic.Summary);
                    data.Add("  ");
                    data.Add("*****" + PCLRes.TXS_Signalistation + "*****");
                    data.AddRange(this.Signalisation.Summary);
                    data.Add("  ");

                    return data;
                }
                catch (Exception)
                {
                    this.Message = PCLRes.TXS_ErrCreateLog;
                    this.TrafficLights = TrafficLight.Red;
                    return null;
                }
            }
        }

        /// <summary>
        /// Produces one line per 4-byte block of the debug buffer, 128 lines in all, each byte as
        /// two uppercase hex digits separated by spaces. For example, bytes 0x01, 0xAB, 0x00, 0xFF
        /// become "01 AB 00 FF".
        /// </summary>
        public List<string> MemDumpData
        {
            get
            {
                try
                {
                    List<string> data = new List<string>();

                    // One reusable scratch buffer. Each iteration overwrites all four bytes, so
                    // nothing carries over from the previous line.
                    byte[] persistentValue = new byte[BlockSize];

                    for (int i = 0; i < NumberOfBlocks; i++)
                    {
                        Buffer.BlockCopy(this.Configurator.InternalBufferForDebugging, i * BlockSize, persistentValue, 0, BlockSize);
                        string blockdata = persistentValue[0].ToString("X2") + " " + persistentValue[1].ToString("X2") + " " + persistentValue[2].ToString("X2") + " " + persistentValue[3].ToString("X2");
                        data.Add(blockdata);
                    }

                    return data;
                }
                catch (Exception)
                {
                    this.Message = PCLRes.TXS_ErrCreateLog;
                    this.TrafficLights = TrafficLight.Red;
                    return null;
                }
            }
        }

        /// <summary>
        /// Bindable order-number text. The order-string parsing in FillDeviceDataView reads
        /// Configurator.KMAT_OrderString, not this property.
        /// </summary>
        public string KMAT_OrderNo
        {
            get
            {
                return this.kmat_OrderNo;
            }

            set
            {
                this.SetProperty(ref this.kmat_OrderNo, value);
            }
        }

        public string KMAT_Parameter
        {
            get
            {
                return this.kmat_Parameter;
            }

            set
            {
                this.SetProperty(ref this.kmat_Parameter, value);
            }
        }

        /// <summary>
        /// Gets the StartPage ViewModel.
        /// </summary>
        public StartPageViewModel StartPage { get; private set; }

        /// <summary>
        /// Gets the StartConfigPage ViewModel.
        /// </summary>
        public ConfigPageViewModel ConfigPage { get; private set; }

        /// <summary>
        /// Gets the DeviceData ViewModel.
        /// </summary>
        public DeviceDataViewModel DeviceData { get; private set; }

        /// <summary>
        /// Gets the Characteristic ViewModel.
        /// </summary>
        public CharacteristicViewModel Characteristic { get; private set; }

        /// <summary>
        /// Gets the Signalisation ViewModel.
        /// </summary>
        public SignalisationViewModel Signalisation { get; private set; }

        /// <summary>
        /// Gets the OutputVoltage ViewModel.
        /// </summary>
        public OutputVoltageViewModel OutputVoltage { get; private set; }

        /// <summary>
        /// Gets the ControlInput ViewModel.
        /// </summary>
        public ControlInputViewModel ControlInput { get; private set; }

        /// <summary>
        /// Gets the Settings ViewModel.
        /// </summary>
        public SettingsViewModel Settings { get; private set; }

        /// <summary>
        /// Gets the Password ViewModel.
        /// </summary>
        public PasswordViewModel Password { get; private set; }

        /// <summary>
        /// Gets the Information ViewModel.
        /// </summary>
        public InformationViewModel Information { get; private set; }

        /// <summary>
        /// Gets the Informational Message ViewModel.
        /// </summary>
        public MessageViewModel InfoMessage { get; private set; }

        /// <summary>
        /// Factory-settings page view model. It is constructed with the other pages but no method
        /// in this class drives it.
        /// </summary>
        public FactorySetViewModel FactorySet { get; private set; }

        /// <summary>
        /// Gets the Read/Write-Command
        /// </summary>
        public ICommand ReadCommand { get; private set; }

        /// <summary>
        /// Gets the Read/Write-Command
        /// </summary>
        public ICommand WriteCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for Characteristics button
        /// </summary>
        public ICommand CharacteristicsCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for DeviceData button
        /// </summary>
        public ICommand DeviceDataCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for Signalisation button
        /// </summary>
        public ICommand SignalisationCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for OutputVoltage button
        /// </summary>
        public ICommand OutputVoltageCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for ControlInput button
        /// </summary>
        public ICommand ControlInputCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for Settings button
        /// </summary>
        public ICommand SettingsCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for Information button
        /// </summary>
        public ICommand InformationCommand { get; private set; }

        /// <summary>
        /// Gets the commmand for the HomePage button
        /// </summary>
        public ICommand HomePageCommand { get; private set; }

        /// <summary>
        /// Single sink for user-facing status text: configurator messages, caught exceptions and
        /// datasheet errors all land here.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                // Compares against the localized timeout resource, so the latch fires only for
                // that exact string in the current resource culture.
                if (value == PCLRes.TXS_ErrNfcTimeout)
                {
                    this.IsTimeout = true;
                }

                // MvvmCross SetProperty raises change notification only when the value differs, so
                // repeating the same text does not notify the view again.
                this.SetProperty(ref this.message, value);
            }
        }

        /// <summary>
        /// Bindable NFC-timeout flag. It is set by the latch in the Message setter and cleared only
        /// by direct assignment.
        /// </summary>
        public bool IsTimeout
        {
            get
            {
                return this.isTimeout;
            }

            set
            {
                this.SetProperty(ref this.isTimeout, value);
            }
        }

        public string DataPath
        {
            get
            {
                return this.dataPath;
            }

            set
            {
                this.SetProperty(ref this.dataPath, value);
            }
        }

        /// <summary>
        /// Set the Traffic Light image.
        /// </summary>
        public TrafficLight TrafficLights
        {
            get { return this.trafficLights; }
            set 
            {
                // Maps each color to its image path before the color is stored. An undefined enum
                // value leaves the previous image in place while the new color is still stored.
                switch (value)
                {
                    case TrafficLight.Grey:
                        this.TrafficLightImage = "/Quint4Configurator;component/Pictures/nfc_grey.png";
                        break;
                    case TrafficLight.Green:
                        this.TrafficLightImage = "/Quint4Configurator;component/Pictures/nfc_green.png";
                        break;
                    case TrafficLight.Yellow:
                        this.TrafficLightImage = "/Quint4Configurator;component/Pictures/nfc_yellow.png";
                        break;
                    case TrafficLight.Red:
                        this.TrafficLightImage = "/Quint4Configurator;component/Pictures/nfc_red.png";
                        break;
                    default:
                        break;
                }

                // Extra notification so the view re-reads the image even when TrafficLightImage's
                // SetProperty saw the same path and skipped its own notification.
                this.RaisePropertyChanged("TrafficLightImage");
                this.SetProperty(ref this.trafficLights, value);
            }
        }

        public string TrafficLightImage
        {
            get { return this.trafficLightImage; }
            set
            {
                this.SetProperty(ref this.trafficLightImage, value);
                // Second notification after SetProperty, so bindings refresh even when the path
                // string did not change.
                this.RaisePropertyChanged("TrafficLightImage");
            }
        }

        public bool IsDataRead
        {
            get { return this.isDataRead; }
            set { this.SetProperty(ref this.isDataRead, value); }
        }

        public bool IsFactorySet
        {
            get { return this.isFactorySet; }
            set
            {
                this.SetProperty(ref this.isFactorySet, value);
            }
        }

        /// <summary>
        /// If project is loaded successfully, allow write on converter. Otherwise read only mode.
        /// </summary>
        public bool IsProjectLoaded 
        { 
            get { return this.isProjectLoaded; }
            set
            {
                // A loaded project clears Disabled and enables writing; an unloaded one disables
                // editing and writing. The cascade runs on every assignment, even when the value
                // is unchanged, because it happens before SetProperty. Several validators also
                // skip their checks while this is false.
                if (value == true)
                {
                    this.Disabled = false;
                    this.EnableWrite = true;
                }
                else
                {
                    this.Disabled = true;
                    this.EnableWrite = false;
                }

                // Stored last, so anything observing IsProjectLoaded sees the new value only after
                // Disabled, Enabled and EnableWrite have already changed.
                this.SetProperty(ref this.isProjectLoaded, value);
            }
        }

        public bool Greyed
        {
            get { return this.greyed; }
            set
            {
                // Greying blocks input and both NFC buttons. Ungreying restores input and reading
                // but leaves EnableWrite false; within this class only the IsProjectLoaded setter
                // turns writing back on.
                if (value == true)
                {
                    this.Enabled = false;
                    this.EnableWrite = false;
                    this.EnableRead = false;
                }
                else
                {
                    this.Enabled = true;
                    this.EnableRead = true;
                }

                // Forces a notification for Enabled even when its SetProperty saw no change.
                this.RaisePropertyChanged("Enabled");
                this.SetProperty(ref this.greyed, value);
            }
        }

        public bool Whited
        {
            get { return this.whited; }
            set { this.SetProperty(ref this.whited, value); }
        }

        public bool DisableRead
        {
            get { return this.disableRead; }
            set { this.SetProperty(ref this.disableRead, value); }
        }

        public bool DisableWrite
        {
            get { return this.disableWrite; }
            set { this.SetProperty(ref this.disableWrite, value); }
        }

        public bool Disabled
        {
            get { return this.disabled; }
            set
            {
                // Disabled always overwrites Enabled with its inverse. Whichever of Disabled and
                // Greyed is assigned last therefore decides Enabled.
                if (value == true)
                {
                    this.Enabled = false;
                }
                else
                {
                    this.Enabled = true;
                }

                this.RaisePropertyChanged("Enabled");
                this.SetProperty(ref this.disabled, value);
            }
        }
 
        public bool Enabled
        {
            get { return this.enabled; }
            // Written by the Greyed and Disabled setters, so a direct assignment lasts only until
            // the next change to either of them.
            set { this.SetProperty(ref this.enabled, value); }
        }

        public bool IsTabStop
        {
            get { return this.isTabStop; }
            set { this.SetProperty(ref this.isTabStop, value); }
        }

        /// <summary>
        /// if WriteCommand for CAN available
        /// </summary>
        public bool EnableWrite
        {
            // In this class only IsProjectLoaded(true) sets this to true. Greyed(true) and
            // IsProjectLoaded(false) set it to false.
            get { return this.enableWrite; }
            set { this.SetProperty(ref this.enableWrite, value); }
        }

        /// <summary>
        /// if ReadCommand for CAN available
        /// </summary>
        public bool EnableRead
        {
            get { return this.enableRead; }
            set { this.SetProperty(ref this.enableRead, value); }
        }

        /// <summary>
        /// Make Cominunication Button visible - WriteCommand for CAN available
        /// </summary>
        public bool VisibleWrite
        {
            get { return this.visibleWrite; }
            set { this.SetProperty(ref this.visibleWrite, value); }
        }

        /// <summary>
        /// Make Cominunication Button visible - WriteCommand for CAN available
        /// </summary>
        public bool VisibleRead
        {
            get { return this.visibleRead; }
            set { this.SetProperty(ref this.visibleRead, value); }
        }

        /// <summary>
        /// Set to true by Read and ReadPassword when the NFC call fails. Every page toggle clears
        /// it again.
        /// </summary>
        public bool ErrorExist
        {
            get { return this.errorExist; }
            set { this.SetProperty(ref this.errorExist, value); }
        }

        public bool WriteMemDump
        {
            get { return this.writeMemDump; }
            set { this.SetProperty(ref this.writeMemDump, value); }
        }

        public string GreyedColor
        {
            get { return this.greyedColor; }
            set { this.SetProperty(ref this.greyedColor, value); }
        }

        public string GreyedMargin
        {
            get { return this.greyedMargin; }
            set { this.SetProperty(ref this.greyedMargin, value); }
        }

        /// <summary>
        /// Also pushes the value to the Information page, which both constructors create before any
        /// outside code can assign this property.
        /// </summary>
        public string ProductName
        {
            get { return this.productName; }
            set
            {
                this.Information.ProductName = value;
                this.SetProperty(ref this.productName, value);
            }
        }

        public string ProductCopyright
        {
            get { return this.productCopyright; }
            set
            {
                this.Information.ProductCopyright = value;
                this.SetProperty(ref this.productCopyright, value);
            }
        }

        public string ProductBuild
        {
            get { return this.productBuild; }
            set
            {
                this.Information.ProductBuild = value;
                this.SetProperty(ref this.productBuild, value);
            }
        }
        #endregion

        /// <summary>
        /// Get the actual NFC-Values
        /// </summary>
        public void Read()
        {
            // Arms configurator_NfcTagDetected so the next tag event copies the model into the
            // pages. The flag stays set until Write clears it.
            this.isReadCommand = true;
          
            try
            {
                // This call only starts the read. The data reaches the pages in the tag handler,
                // not when this method returns.
                this.Configurator.ReadNfc();
            }

            catch (NfcException nex)
            {
                this.Message = nex.Message;
                this.ErrorExist = true;
                this.TrafficLights = TrafficLight.Red;
                // Callers receive a new NfcException built from the status alone, after Message,
                // ErrorExist and the red light have been set.
                throw new NfcException(nex.Status);
            }
        }

        /// <summary>
        /// Same error handling as Read, but it starts the configurator's password read. It does not
        /// arm the tag handler, so a following tag event fills the pages only if an earlier Read
        /// left isReadCommand set.
        /// </summary>
        public void ReadPassword()
        {
            this.isReadPasswordCommand = true;

            try
            {
                this.Configurator.ReadPasswordNfc();
            }

            catch (NfcException nex)
            {
                this.Message = nex.Message;
                this.ErrorExist = true;
                this.TrafficLights = TrafficLight.Red;
                throw new NfcException(nex.Status);
            }
        }

        /// <summary>
        /// Write NFC-Values
        /// </summary>
        public void Write()
        {
            // Cleared first so that tag events raised during or after the write do not copy model
            // values over the edited pages.
            this.isReadCommand = false;
           
            try
            {
                // Converts the page strings into parameters. If a conversion throws,
                // CopyFromViewModelToModel rethrows, the catch below handles it, and WriteNfc is
                // never reached.
                this.CopyFromViewModelToModel();
                // Set right before writing. FillOutputVoltageView uses this flag to decide which
                // stored nominal voltage to display.
                this.Configurator.SetBoolValue(Parameters.WriteNfcData, true);
                this.Configurator.WriteNfc();
                // Refills the pages from the model after writing, so they show the values as
                // stored, including rounding by the Eval steps such as the nominal voltage snapped
                // to a multiple of 3 in its thousandths scale.
                this.CopyFromModelToViewModel();
            }
            catch (Exception ex)
            {
                this.Message = ex.Message;
                this.TrafficLights = TrafficLight.Red;
            }
        }

        /// <summary>
        /// Runs for every tag the configurator detects, but refills the pages only after a Read,
        /// because Write clears isReadCommand.
        /// </summary>
        private void configurator_NfcTagDetected(object sender, EventArgs e)
        {
            if (this.isReadCommand)
            {
                this.CopyFromModelToViewModel();
            }
        }

       
        /// <summary>
        /// Filled from the six stored password parameters by getPassword during FillDeviceDataView.
        /// </summary>
        public string DevicePassword
        {
            get { return this.devicePassword; }
            set { this.SetProperty(ref this.devicePassword, value); }
        }

        /// <summary>
        /// FillDeviceDataView sets this from the protection flag and EvalDeviceDataView clears it
        /// after storing a password; both follow up with an explicit notification.
        /// </summary>
        public bool WritingAllowed
        {
            get { return this.writingAllowed; }
            set { this.SetProperty (ref this.writingAllowed, value); }
        }

        /// <summary>
        /// Rounds the valIn to 1 digit
        /// </summary>
        /// <param name="valIn">Value to round</param>
        /// <returns>Rounded Value</returns>
        public double RoundDoubleValue(string valIn)
        {
            double value = 0f;

            if (!string.IsNullOrEmpty(valIn))
            {
                value = Math.Round(Convert.ToDouble(valIn), 1);
            }

            return value;
        }

        /// <summary>
        /// Rounds the valIn to the given scale
        /// </summary>
        /// <param name="valIn">Value to round</param>
        /// <param name="scale">Scale</param>
        /// <returns>Rounded Value</returns>
        public double RoundDoubleValueScale(string valIn, int scale)
        {
            double value = 0f;
            double newVal = 0f;

            if (!string.IsNullOrEmpty(valIn))
            {
                value = Convert.ToDouble(valIn);
                // Quantizes to steps of scale thousandths: value * 1000 / scale is rounded to an
                // integer, then multiplied back. For "12.345" with scale 50, 12345 / 50 = 246.9
                // rounds to 247, and 247 * 50 / 1000 = 12.35. A scale of 0 or less falls back to
                // one decimal; empty input returns 0.
                if (scale > 0)
                {
                    newVal = Convert.ToInt32(value * 1000 / scale);
                    newVal = newVal * scale / 1000;
                }
                else
                {
                    newVal = Math.Round(value, 1);
                }
            }

            return newVal;
        }

        /// <summary>
        /// Check if StartValue less than EndValue for an analog output
        /// </summary>
        /// <param name="Message">Error Message</param>
        /// <param name="StartValue">Start Value of Output</param>
        /// <param name="Endvalue">End Value of Output</param>
        /// <param name="Unit">The unit to output in the case of an error. For example: "mV/min"</param>
        /// <param name="diff">(optional) Minimal difference between State And End Value</param>
        /// <returns>true if value's ok otherwise false</returns>
        public bool ValidateStartEndvalue(out string Message, string StartValue, string Endvalue, string Unit, double diff = 0)
        {
            double iStartVal = 0f;
            double iEndVal = 0f;

            if (string.IsNullOrEmpty(StartValue) || string.IsNullOrEmpty(Endvalue))
            {
                Message = "";
                return true;
            }

            iStartVal = Convert.ToDouble(StartValue);
            iEndVal = Convert.ToDouble(Endvalue);

            // Equal start and end values pass here; only a start strictly greater than the end
            // fails.
            if (iStartVal > iEndVal)
            {
                Message = PCLRes.TXT_AnalogStartGTEnd;
                return false;
            }

            // The default diff of 0 skips this check. With diff 1.0, start 0 and end 0.5 fail
            // because 0.5 < 1.0, and the message shows "1.0" followed by the unit.
            if (diff > 0)
            {
                if (iEndVal - iStartVal < diff)
                {
                    Message = string.Format(PCLRes.TXS_DifferenceToSmall, diff.ToString("N1"), Unit);
                    return false;
                }
            }

            Message = "";
            return true;
        }

        /// <summary>
        /// Check if valin is a valid double value that fits within the range valMin - valMax,
        /// output a corrected value in valOut
        /// </summary>
        /// <param name="Message">Error Message</param>
        /// <param name="valIn">Value to check</param>
        /// <param name="valOut">Modified Value</param>
        /// <param name="valMin">valIn shouldn't be smaller than this</param>
        /// <param name="valMax">valIn shouldn't be larger than this</param>
        /// <returns>true if value's ok otherwise false</returns>
        public bool ValidateDoubleValue(out string Message, string valIn, out string valOut, string valMin, string valMax)
        {
            double dVal = 0f;
            double dMinVal = 0f;
            double dMaxVal = 0f;

            // valOut starts as the input and changes only when an illegal character is found, so
            // callers can always write valOut back into the field.
            valOut = valIn;

            // Empty input fails even when no project is loaded, unlike ValidateRuntime and
            // ValidateIntValue, which accept anything in that state.
            if (string.IsNullOrEmpty(valIn))
            {
                Message = Message = PCLRes.TXS_ValueEmpty;
                valOut = valIn;
                return false;
            }

            // Allows only digits, the minus sign and the current culture's decimal separator.
            // Group separators, spaces, plus signs and exponents are rejected before any parsing.
            string allowedChars = "0123456789-";

            string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            allowedChars += decimalSep;

            string aktchar = valIn.Substring(valIn.Length - 1);
            char[] chars = valIn.ToCharArray();
            // Stops at the first illegal character and truncates valOut to the text before it:
            // "12a4" gives valOut "12" and a message naming "a".
            for (int i = 0; i < chars.Length; i++)
            {
                aktchar = chars[i].ToString();
                if (!allowedChars.Contains(aktchar))
                {
                    Message = string.Format(PCLRes.TXT_IllegalChar, aktchar);
                    valOut = valIn.Substring(0, i);
                    return false;
                }
            }

            // Without a loaded project only the character check applies; the numeric and range
            // checks below are skipped.
            if (this.IsProjectLoaded == false)
            {
                Message = "";
                valOut = valIn;
                return true;
            }

            // The character check still lets through text such as "1-2" or "--", which TryParse
            // rejects here.
            if (!double.TryParse(valIn, out dVal))
            {
                Message = PCLRes.TXS_ValueNumeric;
                valOut = valIn;
                return false;
            }

            dVal = Convert.ToDouble(valIn);
            dMinVal = Convert.ToDouble(valMin);
            dMaxVal = Convert.ToDouble(valMax);

            // Inclusive bounds: values equal to valMin or valMax pass, and valOut is not clamped.
            if (dVal < dMinVal || dVal > dMaxVal)
            {
                Message = string.Format(PCLRes.TXS_ValueBetween, valMin, valMax);
                valOut = valIn; // correction of value disabled, once project loaded
                return false;
            }

            Message = "";
            valOut = valIn;
            return true;
        }

        /// <summary>
        /// Check if valIn is a valid runtime value that fits within the range valMin - valMax
        /// </summary>
        /// <param name="Message">Error Message</param>
        /// <param name="valIn">Value to check</param>
        /// <param name="valOut">Modified Value</param>
        /// <param name="valMin">valIn shouldn't be smaller than this</param>
        /// <param name="valMax">valIn shouldn't be larger than this</param>
        /// <returns>true if value's ok otherwise false</returns>
        public bool ValidateRuntime(out string Message, string valIn, out string valOut, string valMin, string valMax)
        {
            double dVal = 0f;
            double dMinVal = 0f;
            double dMaxVal = 0f;

            valOut = valIn;

            // No character check here, and the loaded-project test comes first, so with no project
            // even empty text passes.
            if (this.IsProjectLoaded == false)
            {
                Message = "";
                valOut = valIn;
                return true;
            }

            // Only string.Empty is caught here. Null goes on to double.TryParse, which returns
            // false, so null gets the numeric-value message.
            if (valIn == string.Empty)
            {
                Message = PCLRes.TXS_ValueEmpty;
                valOut = valIn;
                return false;
            }

            if (!double.TryParse(valIn, out dVal))
            {
                Message = PCLRes.TXS_ValueNumeric;
                valOut = valIn;
                return false;
            }

            dVal = Convert.ToDouble(valIn);
            dMinVal = Convert.ToDouble(valMin);
            dMaxVal = Convert.ToDouble(valMax);

            // Inclusive bounds, as in ValidateDoubleValue; valOut always equals the input.
            if (dVal < dMinVal || dVal > dMaxVal)
            {
                Message = string.Format(PCLRes.TXS_ValueBetween, valMin, valMax);
                valOut = valIn;
                return false;
            }

            Message = "";
            valOut = valIn;
            return true;
        }
        
        /// <summary>
        /// Check if valIn is a valid Int value that fits within the range valMin - valMax
        /// </summary>
        /// <param name="Message">Error Message</param>
        /// <param name="valIn">Value to check</param>
        /// <param name="valMin">valIn shouldn't be smaller than this</param>
        /// <param name="valMax">valIn shouldn't be larger than this</param>
        /// <returns>true if value's ok otherwise false</returns>
        public bool ValidateIntValue(out string Message, string valIn, string valMin, string valMax)
        {
            // Any exception in the checks, for example min or max text that Convert.ToInt32 cannot
            // parse, becomes a false result with the illegal-character message, used here without
            // formatting.
            try
            {
                int iVal = 0;
                int iMinVal = 0;
                int iMaxVal = 0;

                if (this.IsProjectLoaded == false)
                {
                    Message = "";
                    return true;
                }

                if (string.IsNullOrEmpty(valIn))
                {
                    Message = PCLRes.TXS_ValueEmpty;
                    return false;
                }

                // Decimal text such as "12.5" fails int.TryParse and gets the numeric-value
                // message, not a range message.
                if (!int.TryParse(valIn, out iVal))
                {
                    Message = PCLRes.TXS_ValueNumeric;
                    return false;
                }

                iVal = Convert.ToInt32(valIn);
                iMinVal = Convert.ToInt32(valMin);
                iMaxVal = Convert.ToInt32(valMax);

                // Inclusive integer bounds: with min "0" and max "100", "100" passes and "101"
                // fails.
                if (iVal < iMinVal || iVal > iMaxVal)
                {
                    Message = string.Format(PCLRes.TXS_ValueBetween, valMin, valMax);
                    return false;
                }

                Message = "";
                return true;
            }
            catch (Exception)
            {
                Message = PCLRes.TXT_IllegalChar;
                return false;
            }
        }

        /// <summary>
        /// Check if DeviceDesctiption sirrsponds to the defined standards
        /// - max 32 chars
        /// - only printable chars der ASCII code
        /// </summary>
        /// <param name="Message">Error Message</param>
        /// <param name="valIn">Value to check</param>
        /// <returns>true if value's ok otherwise false</returns>
        public bool ValidateDeviceMark(out string Message, string valIn)
        {
            int iDesclength = valIn.Length;
            char[] chars = valIn.ToCharArray();

            // Printable ASCII without the space character, so a description containing a space
            // fails with the illegal-character message naming the space.
            string allowedChars = "!#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~\"";

            if (this.IsProjectLoaded == false)
            {
                Message = "";
                return true;
            }

            // The 32-character limit uses a fixed English text rather than a localized resource.
            if (iDesclength > 32)
            {
                Message = "The device description should not be longer than 32 characters.";
                return false;
            }

            // Only the first illegal character is reported.
            for (int i = 0; i < iDesclength; i++)
            {
                if (!allowedChars.Contains(chars[i].ToString()))
                {
                    Message = string.Format(PCLRes.TXT_IllegalCharDeviceDesc, chars[i].ToString());
                    return false;
                }

            }

            Message = "";
            return true;
        }

        /// <summary>
        /// Truncates, never rounds, to count digits after the culture's decimal separator. With "."
        /// as separator, "12.3456" with count 2 gives "12.34" and count 0 gives "12". Text without
        /// a separator, with the separator at index 0 such as ".5", or shorter than the cut is
        /// returned unchanged.
        /// </summary>
        public string CutDigits(string input, int count)
        {
            int pos = 0;
            string rv = input;
            int cut = 0;

            string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Uses the first occurrence of the separator.
            pos = input.IndexOf(decimalSep);
            if (pos > 0)
            {
                if (count > 0)
                {
                    cut = (pos + 1) + count;
                }
                else
                {
                    cut = pos;
                }

                if (input.Length >= cut)
                {
                    rv = input.Substring(0, cut);
                }
            }

            return rv;
        }

        /// <summary>
        /// Toggles the page together with Greyed, so opening greys the main view and closing
        /// ungreys it. The error flag is cleared either way. The other page toggles below follow
        /// the same pattern.
        /// </summary>
        private void CharacteristicsView()
        {
            this.ErrorExist = false;
            if (this.Characteristic.Visible == false)
            {
                this.Characteristic.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.Characteristic.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Same toggle as CharacteristicsView for the device data page. Closing it sets Greyed to
        /// false even if another page is still visible.
        /// </summary>
        private void DeviceDataView()
        {
            this.ErrorExist = false;
            if (this.DeviceData.Visible == false)
            {
                this.DeviceData.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.DeviceData.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Same toggle for the signalisation page.
        /// </summary>
        private void SignalisationView()
        {
            this.ErrorExist = false;
            if (this.Signalisation.Visible == false)
            {
                this.Signalisation.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.Signalisation.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Same toggle for the output voltage page.
        /// </summary>
        private void OutputVoltageView()
        {
            this.ErrorExist = false;
            if (this.OutputVoltage.Visible == false)
            {
                this.OutputVoltage.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.OutputVoltage.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Same toggle for the control input page.
        /// </summary>
        private void ControlInputView()
        {
            this.ErrorExist = false;
            if (this.ControlInput.Visible == false)
            {
                this.ControlInput.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.ControlInput.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Same toggle for the settings page.
        /// </summary>
        private void SettingsView()
        {
            this.ErrorExist = false;
            if (this.Settings.Visible == false)
            {
                this.Settings.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.Settings.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Same toggle for the information page.
        /// </summary>
        private void InformationView()
        {
            this.ErrorExist = false;
            if (this.Information.Visible == false)
            {
                this.Information.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.Information.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Resets the start page's message and light and clears the config page selection before
        /// showing the start page. It neither hides the other pages nor changes Greyed.
        /// </summary>
        private void ShowHomePage()
        {
            this.StartPage.Message = "";
            this.StartPage.TrafficLightsStart = TrafficLight.Grey;
            this.ConfigPage.SelIndex = -1; // unselect selection
            this.StartPage.Visible = true;
        }

        /// <summary>
        /// Public because FillSignalisationView calls it. If the message page is already visible at
        /// that moment, this call hides it and ungreys instead of showing it.
        /// </summary>
        public void InfoMessageView()
        {
            this.ErrorExist = false;
            if (this.InfoMessage.Visible == false)
            {
                this.InfoMessage.Visible = true;
                this.Greyed = true;

            }
            else
            {
                this.InfoMessage.Visible = false;
                this.Greyed = false;
            }
        }

        /// <summary>
        /// Clears the order string in the model as well as the page fields, so the next
        /// FillDeviceDataView takes the no-order-string branch and shows the computed part number.
        /// </summary>
        public void ClearKMATSettings()
        {
            this.Configurator.KMAT_OrderString = string.Empty;
            this.DeviceData.KMAT_Enabled = false;
            this.DeviceData.KMAT_Visible = false;
            this.DeviceData.KMAT_OEMString = string.Empty;
            this.DeviceData.KMAT_OrderString = string.Empty;
        }

        /// <summary>
        /// Fills the DeviceDataView with device specific parameters
        /// </summary>
        public void FillDeviceDataView()
        {
            // KMAT controls start hidden and disabled; only a recognized order string below turns
            // them on.
            this.DeviceData.KMAT_Enabled = false;
            this.DeviceData.KMAT_Visible = false;
            // The raw codes are stored on DeviceData first because GetPartNumber, GetPsuType,
            // SetIndividualVoutValues and the voltage-drop checks read them from there.
            this.DeviceData.family = this.Configurator.GetIntValue(Parameters.Family);
            this.DeviceData.variants = this.Configurator.GetIntValue(Parameters.Variants);
            this.DeviceData.outputCurrent = this.Configurator.GetIntValue(Parameters.OutputCurrent);
            this.DeviceData.outputVoltage = this.Configurator.GetIntValue(Parameters.OutputVoltage);
            this.DeviceData.inputVoltage = this.Configurator.GetIntValue(Parameters.InputVoltage);
            this.DeviceData.PartNumber = this.GetPartNumber(this.DeviceData.variants, this.DeviceData.inputVoltage, this.DeviceData.outputCurrent, this.DeviceData.outputVoltage);
            
            // An order string whose first character has code 255 is treated like an empty one, so
            // the computed part number is displayed.
            if (!string.IsNullOrEmpty(this.Configurator.KMAT_OrderString))
            {
                if (Convert.ToInt16(this.Configurator.KMAT_OrderString.ToCharArray()[0]) != 255)
                {
                    string[] KMAT_OrderNo = new string[20];
                    // Split on '/'; only results with exactly 17 fields or exactly 2 fields are
                    // accepted below.
                    KMAT_OrderNo = this.Configurator.KMAT_OrderString.Split('/');
                    this.DeviceData.KMAT_NoParams = KMAT_OrderNo.Length;
                    // With two fields, the second becomes the OEM string and the KMAT line is
                    // hidden again; with 17 fields, the OEM string is cleared and the line stays
                    // visible. In both cases the first seven characters of the order string become
                    // the displayed part number, so the string must be at least seven characters
                    // long.
                    if (KMAT_OrderNo.Length == 17 || KMAT_OrderNo.Length == 2) //alter Standart-Auftrag
                    {
                        this.DeviceData.KMAT_OrderString = this.Configurator.KMAT_OrderString;
                        this.DeviceData.KMAT_Enabled = true;
                        this.DeviceData.KMAT_Visible = true;
                        if (KMAT_OrderNo.Length == 2)
                        {
                            this.DeviceData.KMAT_OEMString = KMAT_OrderNo[1];
                            this.DeviceData.KMAT_Visible = false;
                        }
                        else
                        {
                            this.DeviceData.KMAT_OEMString = "";
                        }

                        this.DeviceData.DisplayPartNumber = this.Configurator.KMAT_OrderString.Substring(0, 7);
                    }
                    else // Falscher Auftrag?
                    {
                        // Any other field count clears the order string in the model too, so later
                        // fills see it as empty.
                        this.Configurator.KMAT_OrderString = "";
                        this.DeviceData.KMAT_OEMString = "";
                        this.DeviceData.KMAT_OrderString = "";
                        this.DeviceData.KMAT_Enabled = false;
                        this.DeviceData.KMAT_Visible = false;
                        this.DeviceData.DisplayPartNumber = this.DeviceData.PartNumber;
                    }
                }
                else
                {
                    this.DeviceData.DisplayPartNumber = this.DeviceData.PartNumber; 
                }
            }
            else
            {
                this.DeviceData.DisplayPartNumber = this.DeviceData.PartNumber;
            }

            this.DeviceData.DeviceDescription = this.GetPsuType(this.DeviceData.family, this.DeviceData.variants, this.DeviceData.outputCurrent, this.DeviceData.outputVoltage, this.DeviceData.inputVoltage);

            // The character is converted from its raw code. The serial number below is built only
            // when both the character code and the number are positive.
            char SerialCharacter = Convert.ToChar(this.Configurator.GetIntValue(Parameters.SerialNumCharacter));
            int SerialNumber = this.Configurator.GetIntValue(Parameters.SerialNumNumber);
            int totalRuntime = this.Configurator.GetIntValue(Parameters.TotalRuntime);
            int lastRuntime = this.Configurator.GetIntValue(Parameters.LastRuntime);

            double dtotalRuntime = 0f;
            double dlastRuntime = 0f;

            // Runtime values are divided by 60 and shown with one decimal, so 90 becomes "1.5".
            // Zero or negative values show 0 in N1 format.
            if (totalRuntime > 0)
            {
                dtotalRuntime = Convert.ToDouble(totalRuntime) / 60;
                this.DeviceData.TotalOperatingTime = dtotalRuntime.ToString("N1");
            }
            else
            {
                dtotalRuntime = 0f;
                this.DeviceData.TotalOperatingTime = dtotalRuntime.ToString("N1");
            }

            if (lastRuntime > 0)
            {
                dlastRuntime = Convert.ToDouble(lastRuntime) / 60;
                this.DeviceData.LastOperatingTime = dlastRuntime.ToString("N1");
            }
            else
            {
                dlastRuntime = 0f;
                this.DeviceData.LastOperatingTime = dlastRuntime.ToString("N1");
            }

            int DateCodeWeek = this.Configurator.GetIntValue(Parameters.ProdDateCodeWeek);
            int DateCodeYear = this.Configurator.GetIntValue(Parameters.ProdDateCodeYear);
            int revisionNumber = this.Configurator.GetIntValue(Parameters.PsuRev);
            this.DeviceData.RevisionNumber = revisionNumber.ToString();

            // Part number, then two-digit revision, year and week codes, the serial character and
            // a four-digit number. Revision 3, year code 9, week code 12, character 'A' and number
            // 42 give the part number followed by "030912A0042".
            if (SerialCharacter > 0 && SerialNumber > 0)
            {
                this.DeviceData.SerialNumber = this.DeviceData.PartNumber
                    + string.Format("{0:D2}", revisionNumber) + string.Format("{0:D2}", DateCodeYear) + string.Format("{0:D2}", DateCodeWeek)
                    + SerialCharacter.ToString() + string.Format("{0:D4}", SerialNumber);
            }
            else
            {
                this.DeviceData.SerialNumber = "";
            }

            // Week and year are shown only when both are positive; otherwise both show "--".
            if (DateCodeWeek > 0 && DateCodeYear > 0)
            {
                this.DeviceData.DateCodeWeek = DateCodeWeek.ToString();
                this.DeviceData.DateCodeYear = DateCodeYear.ToString();
                this.DeviceData.DateCode = PCLRes.TXS_Week + " "
                    + this.DeviceData.DateCodeWeek + "/20"
                    + this.DeviceData.DateCodeYear;
            }
            else
            {
                this.DeviceData.DateCodeWeek = "--";
                this.DeviceData.DateCodeYear = "--";
                this.DeviceData.DateCode = PCLRes.TXS_Week + " "
                    + this.DeviceData.DateCodeWeek + "/--"
                    + this.DeviceData.DateCodeYear;
            }

            this.DeviceData.DeviceMark = this.GetDeviceMark();
            // Read here as a boolean, although EvalDeviceDataView and setPassword write integer
            // codes to the same parameter.
            this.DeviceData.PasswordProtection = this.Configurator.GetBoolValue(Parameters.Lock_Access);

            if (this.DeviceData.PasswordProtection == true)
            {
                // The explicit notification refreshes the binding even when WritingAllowed already
                // had this value.
                this.WritingAllowed = false;
                this.RaisePropertyChanged("WritingAllowed");
            }
            else
            {
                this.WritingAllowed = true;
                this.RaisePropertyChanged("WritingAllowed");
            }

            // Decoded from the six password parameters whether or not protection is on.
            this.DevicePassword = this.getPassword();
        }

        /// <summary>
        /// Reads one character per parameter across the enum range Cu_DeviceMark_01 to
        /// Cu_DeviceMark_63, which assumes those members are consecutive. The first 0 or 255 ends
        /// the string, so a field erased to 255 by SetDeviceMark yields an empty mark.
        /// </summary>
        private string GetDeviceMark() // returns string typ
        {
            string Mark = string.Empty;

            int intdevMark = 0;

            int start = (int)Parameters.Cu_DeviceMark_01;
            int end = (int)Parameters.Cu_DeviceMark_63;

            for (int i = start; i <= end; i++)
            {
                intdevMark = this.Configurator.GetIntValue((Parameters)i);

                if ((intdevMark == 0) || (intdevMark == 255))
                {
                    break; // After reading the terminating 0, we can leave the loop
                }

                Mark += Convert.ToChar(intdevMark).ToString();
            }

            return Mark;
        }

        /// <summary>
        /// Erases the whole range to 255, then writes one character code per parameter from the
        /// start. The 255 left after the last character is where GetDeviceMark stops. An empty mark
        /// gives stop = start − 1, so only the erase runs.
        /// </summary>
        private void SetDeviceMark(string Mark) // int Typ
        {
            int DeviceMarkLength = Mark.Length; // Returns length of string
            char[] chars = Mark.ToCharArray(); // splits string to char-Array
            int start = (int)Parameters.Cu_DeviceMark_01;
            int end = (int)Parameters.Cu_DeviceMark_63;
            // A five-character mark gives stop = start + 4.
            int stop = start + (DeviceMarkLength - 1); // position of last string element
            int m = 0;

            for (int i = start; i <= end; i++) // set complete field to sign dec 255
            {
                this.Configurator.SetIntValue((Parameters)i, 255);
            }

            m = 0;
            for (int i = start; i <= stop; i++)
            {
                // Writes the UTF-16 code of each character. ValidateDeviceMark limits these to
                // printable ASCII when a project is loaded.
                this.Configurator.SetIntValue((Parameters)i, Convert.ToInt32(chars[m++]));
            }
        }

        /// <summary>
        /// Fills the ControlInputView with device specific parameters
        /// </summary>
        private void FillControlInputView()
        {
            // Both delays are read as doubles and shown with default ToString formatting in the
            // current culture.
            double dSwitchOnDelay = 0f;
            double dSwitchOffDelay = 0f;

            float fSwitchOnDelay = this.Configurator.GetParameter(Parameters.SwitchOnDelay).Value;
            float fSwitchOffDelay = this.Configurator.GetParameter(Parameters.SwitchOffDelay).Value;

            dSwitchOnDelay = this.Configurator.GetDoubleValue(Parameters.SwitchOnDelay);
            dSwitchOffDelay = this.Configurator.GetDoubleValue(Parameters.SwitchOffDelay);

            this.ControlInput.DelayON = dSwitchOnDelay.ToString();
            this.ControlInput.DelayOFF = dSwitchOffDelay.ToString();

            // Both delays exactly 0.1 show the delay switch as off. Any other combination,
            // including only one delay at 0.1, shows it as on.
            if (dSwitchOnDelay == 0.1 && dSwitchOffDelay == 0.1)
            {
                this.ControlInput.DelaySwitchActivated = false;
            }
            else
            {
                this.ControlInput.DelaySwitchActivated = true;
            }

            // RemoteEdge 0 selects OnPSUGNDOn and any other value selects OnPSUGNDOff. Only the
            // chosen flag is set; the other keeps its previous value. EvalControlInputView writes
            // 0 or 1 back.
            if (this.Configurator.GetIntValue(Parameters.RemoteEdge) == 0)
            {
                this.ControlInput.OnPSUGNDOn = true;
            }
            else
            {
                this.ControlInput.OnPSUGNDOff = true;
            }
        }

        /// <summary>
        /// Overwrites the min and max limits of the poti-min, poti-max and nominal-voltage
        /// parameters with one shared range, chosen by the output-voltage code and, for code 2, by
        /// the variant. Codes other than 7, 4, 2 and 1 use the default, which equals the code-2
        /// range for variants other than 1. The limits are in the thousandths scale that
        /// FillOutputVoltageView divides by 1000.
        /// </summary>
        private void SetIndividualVoutValues(int vOut, int variant)
        {
            switch (vOut)
            {
                case 7: // 110
                    this.Configurator.SetMinValue(Parameters.VoPotiMinSet, 36630);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMinSet, 45033);
                    this.Configurator.SetMinValue(Parameters.VoPotiMaxSet, 36630);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMaxSet, 45033);
                    this.Configurator.SetMinValue(Parameters.VoutNomSetNfc, 36630);
                    this.Configurator.SetMaxValue(Parameters.VoutNomSetNfc, 45033);
                    break;
                case 4: // 48
                    this.Configurator.SetMinValue(Parameters.VoPotiMinSet, 15966);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMinSet, 18699);
                    this.Configurator.SetMinValue(Parameters.VoPotiMaxSet, 15966);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMaxSet, 18699);
                    this.Configurator.SetMinValue(Parameters.VoutNomSetNfc, 15966);
                    this.Configurator.SetMaxValue(Parameters.VoutNomSetNfc, 18699);
                    break;
                case 2: // 24
                    // Variant 1 lowers only the upper limit; the lower limit is the same as for
                    // the other variants.
                    if (variant == 1)
                    {
                        this.Configurator.SetMinValue(Parameters.VoPotiMinSet, 7966);
                        this.Configurator.SetMaxValue(Parameters.VoPotiMinSet, 9367);
                        this.Configurator.SetMinValue(Parameters.VoPotiMaxSet, 7966);
                        this.Configurator.SetMaxValue(Parameters.VoPotiMaxSet, 9367);
                        this.Configurator.SetMinValue(Parameters.VoutNomSetNfc, 7966);
                        this.Configurator.SetMaxValue(Parameters.VoutNomSetNfc, 9367);
                    }
                    else
                    {
                        this.Configurator.SetMinValue(Parameters.VoPotiMinSet, 7966);
                        this.Configurator.SetMaxValue(Parameters.VoPotiMinSet, 9866);
                        this.Configurator.SetMinValue(Parameters.VoPotiMaxSet, 7966);
                        this.Configurator.SetMaxValue(Parameters.VoPotiMaxSet, 9866);
                        this.Configurator.SetMinValue(Parameters.VoutNomSetNfc, 7966);
                        this.Configurator.SetMaxValue(Parameters.VoutNomSetNfc, 9866);
                    }

                    break;
                case 1: // 12
                    this.Configurator.SetMinValue(Parameters.VoPotiMinSet, 3966);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMinSet, 5033);
                    this.Configurator.SetMinValue(Parameters.VoPotiMaxSet, 3966);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMaxSet, 5033);
                    this.Configurator.SetMinValue(Parameters.VoutNomSetNfc, 3966);
                    this.Configurator.SetMaxValue(Parameters.VoutNomSetNfc, 5033);
                    break;
                default:
                    this.Configurator.SetMinValue(Parameters.VoPotiMinSet, 7966);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMinSet, 9866);
                    this.Configurator.SetMinValue(Parameters.VoPotiMaxSet, 7966);
                    this.Configurator.SetMaxValue(Parameters.VoPotiMaxSet, 9866);
                    this.Configurator.SetMinValue(Parameters.VoutNomSetNfc, 7966);
                    this.Configurator.SetMaxValue(Parameters.VoutNomSetNfc, 9866);
                    break;
            }
        }
        
        /// <summary>
        /// Fills the OutputVoltage with device specific parameters
        /// </summary>
        private void FillOutputVoltageView()
        {
            // WriteNfcData decides which stored nominal voltage is displayed: true shows
            // VoutNomSetNfc, false shows VoutNom. Write sets the flag to true before every write.
            bool boNFCEnabled = this.Configurator.GetBoolValue(Parameters.WriteNfcData);
            string shownVoltage = string.Empty;
            string shownVoltageNFC = string.Empty;

            // Limits are divided by 1000 and formatted "#.00", which omits a leading zero, so 0.5
            // would show as ".50".
            this.OutputVoltage.OutputVoltageMinMin = (this.Configurator.GetMinValue(Parameters.VoPotiMinSet) / 1000).ToString("#.00");
            this.OutputVoltage.OutputVoltageMinMax = (this.Configurator.GetMaxValue(Parameters.VoPotiMinSet) / 1000).ToString("#.00");
            this.OutputVoltage.OutputVoltageMaxMin = (this.Configurator.GetMinValue(Parameters.VoPotiMaxSet) / 1000).ToString("#.00");
            this.OutputVoltage.OutputVoltageMaxMax = (this.Configurator.GetMaxValue(Parameters.VoPotiMaxSet) / 1000).ToString("#.00");
            this.OutputVoltage.OutputVoltageNFCMin = (this.Configurator.GetMinValue(Parameters.VoutNomSetNfc) / 1000).ToString("#.00");
            this.OutputVoltage.OutputVoltageNFCMax = (this.Configurator.GetMaxValue(Parameters.VoutNomSetNfc) / 1000).ToString("#.00");
            
            shownVoltage = (this.Configurator.GetDoubleValue(Parameters.VoutNomSetNfc) / 1000).ToString("#.00");
            shownVoltageNFC = (this.Configurator.GetDoubleValue(Parameters.VoutNom) / 1000).ToString("#.00");
            
            if (boNFCEnabled == true)
            {
                this.OutputVoltage.OutputVoltageNFC = shownVoltage;
            }
            else
            {
                this.OutputVoltage.OutputVoltageNFC = shownVoltageNFC;
            }

            // EvalOutputVoltageView stores the poti values as the entered value × 1000 minus one,
            // and two-decimal formatting brings them back: 29599 / 1000 = 29.599 shows as "29.60".
            this.OutputVoltage.OutputVoltageMin = (this.Configurator.GetDoubleValue(Parameters.VoPotiMinSet) / 1000).ToString("#.00");
            this.OutputVoltage.OutputVoltageMax = (this.Configurator.GetDoubleValue(Parameters.VoPotiMaxSet) / 1000).ToString("#.00");
            
            // Defaults copy the poti-min limits, not the poti-max ones.
            this.OutputVoltage.OutputVoltageDefaultMin = this.OutputVoltage.OutputVoltageMinMin;
            this.OutputVoltage.OutputVoltageDefaultMax = this.OutputVoltage.OutputVoltageMinMax;

            // Compares the formatted strings, so the switch counts as locked when min, max and
            // nominal all render to the same two-decimal text.
            this.OutputVoltage.FrontPanelSwitchLocked = this.IsFrontPanelSwitchLocked(this.OutputVoltage.OutputVoltageNFC, this.OutputVoltage.OutputVoltageMin, this.OutputVoltage.OutputVoltageMax);

            // The drop is rounded to two decimals before the comparisons. A stored −501 becomes
            // −0.501 and then −0.5, which IsParallelModeEnabled matches; −99 becomes −0.1.
            double voltageDrop = Math.Round(this.Configurator.GetDoubleValue(Parameters.VoutDrop) / 1000, 2);
            this.OutputVoltage.ParallelMode = this.IsParallelModeEnabled(voltageDrop);
            this.OutputVoltage.VoltageDropEnabled = this.IsOutputVoltageDropEnabled(this.OutputVoltage.ParallelMode, voltageDrop);
            // Shown with two fixed decimals. EvalOutputVoltageView multiplies this text by 1000 on
            // the way back, so "-0.50" is written as −500.
            this.OutputVoltage.OutputVoltageDrop = string.Format("{0:F2}", voltageDrop);
        }

        private bool IsParallelModeEnabled(double voltageDropValue)
        {
            //exeption 1/15A models accept -0.25V as valid for parallel mode!
            //GenericQuint4/2/4 accepts -0.5V otherwise.
            bool isParallelMode;
            // Compares the already-rounded drop exactly. ResetDataKMAT writes −250 or −501 for the
            // parallel case, and FillOutputVoltageView rounds those to the two values checked
            // here.
            if (this.DeviceData.outputVoltage == 1 && this.DeviceData.outputCurrent == 15)
                isParallelMode = voltageDropValue == -0.25;
            else
                isParallelMode = voltageDropValue == -0.5;

            return isParallelMode;
        }


        private bool IsOutputVoltageDropEnabled(bool isParallelModeActivated, double voltageDropValue)
        {
            //exeption 1/15A models accept -0.05V as valid for for deactivated state (no parallel) of the voltage drop function
            //GenericQuint4/2/4 accepts -0.1V otherwise.

            bool isOutVoltageDropActivated;
            // The drop counts as active only outside parallel mode and when it differs from the
            // per-model default. ResetDataKMAT writes −50 or −99 for the non-parallel case, which
            // round to these defaults, so right after a KMAT reset the drop shows as inactive.
            if (this.DeviceData.outputVoltage == 1 && this.DeviceData.outputCurrent == 15)
                isOutVoltageDropActivated = (isParallelModeActivated == false) && (voltageDropValue != -0.05);
            else
                isOutVoltageDropActivated = (isParallelModeActivated == false) && (voltageDropValue != -0.1);

            return isOutVoltageDropActivated;
        }

        /// <summary>
        /// Receives strings already formatted with "#.00", so voltages that differ only below the
        /// second decimal compare as equal.
        /// </summary>
        private bool IsFrontPanelSwitchLocked(string outputVoltage, string outputVoltageMin, string outputVoltageMax)
        {
            return outputVoltageMin == outputVoltage && outputVoltageMax == outputVoltage;
        }


        /// <summary>
        /// Fills the CharacteristicsView with device specific parameters
        /// </summary>
        private void FillCharacteristicsView()
        {
            // All three modes start cleared. The switch turns one on for mode 1, 2 or 4; any other
            // code leaves all three off.
            this.Characteristic.UiCharacteristicsEnabled = false;
            this.Characteristic.FusemodeEnabled = false;
            this.Characteristic.HicupEnabled = false;
            this.Characteristic.UiCharacteristicsDisabled = true;
            this.Characteristic.FusemodeDisabled = true;
            this.Characteristic.HicupDisabled = true;

            int mode = this.Configurator.GetIntValue(Parameters.Mode);
            switch (mode)
            {
                case 1:
                    this.Characteristic.UiCharacteristicsEnabled = true;
                    this.Characteristic.UiCharacteristicsDisabled = false;
                    this.Characteristic.FusemodeDisabled = true;
                    this.Characteristic.HicupDisabled = true;
                    break;
                case 2:
                    this.Characteristic.FusemodeEnabled = true;
                    this.Characteristic.FusemodeDisabled = false;
                    this.Characteristic.UiCharacteristicsDisabled = true;
                    this.Characteristic.HicupDisabled = true;
                    break;
                case 4:
                    this.Characteristic.HicupEnabled = true;
                    this.Characteristic.HicupDisabled = false;
                    this.Characteristic.UiCharacteristicsDisabled = true;
                    this.Characteristic.FusemodeDisabled = true;
                    break;
            }

            // BoostChanged is reset, and the Init copies keep the boost state as read from the
            // device next to the editable copies.
            this.Characteristic.BoostChanged = false;
            bool sfb = this.Configurator.GetBoolValue(Parameters.Sfb);
            bool dynamicBoost = this.Configurator.GetBoolValue(Parameters.ExtraBoost);
            bool staticBoost = this.Configurator.GetBoolValue(Parameters.PowerBoost);
            this.Characteristic.SfbBoost = sfb;
            this.Characteristic.DynamicBoost = dynamicBoost;
            this.Characteristic.StaticBoost = staticBoost;
            this.Characteristic.InitDynamicBoost = dynamicBoost;
            this.Characteristic.InitStaticBoost = staticBoost;
            // Stored in thousandths and shown divided by 1000.0, so 1500 shows as "1.5".
            // EvalCharacteristicsView multiplies it back by 1000.
            double delayTime = this.Configurator.GetIntValue(Parameters.TFuseMax) / 1000.0;
            this.Characteristic.DelayTime = delayTime.ToString();
            int fuseCurrentPercent = this.Configurator.GetIntValue(Parameters.FuseTriggerFactor);

            // A stored factor of 0 is shown as 100, so writing back in fuse mode stores 100, not
            // 0.
            if (fuseCurrentPercent == 0)
            {
                fuseCurrentPercent = 100;
            }

            this.Characteristic.FuseCurrentPercent = fuseCurrentPercent.ToString();
            this.Characteristic.FuseCurrentDerated = this.Configurator.GetBoolValue(Parameters.FusePowerReference);
        }

        /// <summary>
        /// Update the SignalisationView when the nominal voltage is changed in characterstics
        /// </summary>
        /// <param name="VoltageNFC">New Value</param>
        public void UpdateSignalisationViewVoltage(double VoltageNFC)
        {
            // Recomputes the absolute threshold next to each output's first value. Outputs whose
            // first value is not numeric keep their old text, and an exception silently stops the
            // remaining updates.
            try
            {
                double dValue = 0f;
                // With the Uout selection, value 90 and VoltageNFC 24, GetAbsolutValue returns
                // 21.6, formatted "#.0" as "21.6".
                if (double.TryParse(this.Signalisation.Out1ValueFirst, out dValue))
                    this.Signalisation.Out1ValueFirstAbs = this.GetAbsolutValue(this.Signalisation.SelectedOut1First, dValue, VoltageNFC).ToString("#.0");

                if (double.TryParse(this.Signalisation.Out2ValueFirst, out dValue))
                    this.Signalisation.Out2ValueFirstAbs = this.GetAbsolutValue(this.Signalisation.SelectedOut2First, dValue, VoltageNFC).ToString("#.0");
                
                if (double.TryParse(this.Signalisation.Out3ValueFirst, out dValue))
                    this.Signalisation.Out3ValueFirstAbs = this.GetAbsolutValue(this.Signalisation.SelectedOut3First, dValue, VoltageNFC).ToString("#.0");
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Update the CharacteristicsView when the nominal voltage is changed in characterstics
        /// </summary>
        /// <param name="VoltageNFC">New Value</param>
        public void UpdateCharacteristicsViewVoltage(double VoltageNFC)
        {
            try
            {
                // FuseCurrentPercent must be numeric. With nominal 24, current 20 and VoltageNFC
                // 24, 100 percent shows "20.0". On failure the old text stays.
                double dValue = Convert.ToDouble(this.Characteristic.FuseCurrentPercent);
                this.Characteristic.FuseCurrentAbsolut = this.GetAbsolutCurrent(dValue, VoltageNFC).ToString("#.0");
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Update the SignalisationView when the boost is changed in characterstics
        /// </summary>
        /// <param name="StaticBoost">Static Boost</param>
        /// <param name="DynamicBoost">Dynamic Boost</param>
        public void UpdateSignalisationViewBoost(bool StaticBoost, bool DynamicBoost)
        {
            // Copies current and voltage from the model together with the two boost flags passed
            // in.
            this.Signalisation.Current = this.Configurator.GetDoubleValue(Parameters.OutputCurrent);
            this.Signalisation.Voltage = this.Configurator.GetDoubleValue(Parameters.OutputVoltage);
            this.Signalisation.DynamicBoost = DynamicBoost;
            this.Signalisation.StaticBoost = StaticBoost;
        }
        
        /// <summary>
        /// Get the absolute value for the threshold value
        /// </summary>
        /// <param name="Selected">Which Threshold Value is meant</param>
        /// <param name="Value">Threshold Value</param>
        /// <param name="NFCVoltage">Nominal Voltage</param>
        /// <returns>Absolute Threshold Value</returns>
        public double GetAbsolutValue(SignalisationViewModel.OutSelValue Selected, double Value, double NFCVoltage)
        {
            // Power is the nominal voltage from GetNomVoltage times the output-current parameter.
            // With nominal 24 and current 20, power is 480. For NFCVoltage 24 and Value 90: Uout
            // gives 21.6, PoutP gives 480 × 90 / 100 = 432, and Iout gives 480 / 24 × 90 / 100 =
            // 18. Other selections return 0.
            try
            {
                double absVal = 0f;
                double AbsCurrent = 0f;
                double Current = this.Configurator.GetDoubleValue(Parameters.OutputCurrent);
                // An output-voltage code that GetNomVoltage does not know gives nominal 0, and
                // therefore power 0.
                double Power = this.GetNomVoltage() * Current;

                switch (Selected)
                {
                    case SignalisationViewModel.OutSelValue.Uout:
                        absVal = NFCVoltage / 100 * Value;
                        break;

                    case SignalisationViewModel.OutSelValue.PoutP:
                        AbsCurrent = Power / NFCVoltage;
                        absVal = NFCVoltage * AbsCurrent / 100 * Value;
                        break;

                    case SignalisationViewModel.OutSelValue.Iout:
                        AbsCurrent = Power / NFCVoltage;
                        absVal = AbsCurrent / 100 * Value;
                        break;
                }

                return absVal;
            }
            catch (Exception)
            {
                return 0f;
            }
        }

        /// <summary>
        /// Raised from the DataSheetUrl setter on every assignment, even when the URL is unchanged
        /// and SetProperty skipped its own notification.
        /// </summary>
        public event EventHandler DataSheetUrlChanged;

        public string DataSheetUrl
        {
            get
            {
                return this.dataSheetUrl;
            }

            set
            {
                this.SetProperty(ref this.dataSheetUrl, value);

                // Invoked only when at least one handler is attached.
                if (this.DataSheetUrlChanged != null)
                {
                    this.DataSheetUrlChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Event payload pairing a result category with a URL; ResultType lists success and three
        /// failure kinds.
        /// </summary>
        public class UrlEventArgs : EventArgs
        {
            public enum ResultType { OK, ServerNotFound, UrlNotFound, GenericError };
            public ResultType ResponseType { get; set; }
            public string Url { get; set; }
        }

        public async Task ShowDataSheet()
        {
            try
            {
                // Only the two-letter language prefix is sent, so "de-DE" becomes "de".
                string lang = this.Language.Substring(0, 2);

                this.AppId = "quint4";
                // A new manager is created on each call, over the per-instance download service
                // and a fixed application id.
                DataSheetManager manager = new DataSheetManager(this.AppId, this.downloadCenter);
                this.ProductId = this.DeviceData.PartNumber;
                // The URL is published only after the lookup succeeds. On any exception
                // DataSheetUrl keeps its previous value and DataSheetUrlChanged is not raised.
                string datasheetUrl = await manager.GetDataSheet(this.ProductId, lang);
                this.DataSheetUrl = datasheetUrl;
            }
            catch (ServerNotFoundException snfe)
            {
                // Unreachable servers show a fixed text; the exception details go only to the
                // MvvmCross trace at warning level.
                this.Message = PCLRes.TXS_ServerNotAvailable;
                Mvx.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Warning, "Server not found exception. " + snfe.ToString(), new object[0]);
            }
            catch (FileNotFoundException fnfe)
            {
                // The not-found text names the part number that was requested.
                this.Message = string.Format(PCLRes.TXS_DatasheetNotFound, this.ProductId);
                Mvx.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Warning, "Datasheet not found. " + fnfe.ToString(), new object[0]);
            }
            catch (Exception ex)
            {
                // Every other exception ends here, including a Language shorter than two
                // characters, and is traced at error level.
                this.Message = PCLRes.TXS_DatasheetUnexpected;
                Mvx.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Error, "Unexpected exception getting datasheet. " + ex.ToString(), new object[0]);
            }
        }

        /// <summary>
        /// Get the absolute value for the current threshold value
        /// </summary>
        /// <param name="Value">Threshold Value</param>
        /// <param name="NFCVoltage">Nominal Voltage</param>
        /// <returns>Absolute Threshold Value</returns>
        public double GetAbsolutCurrent(double Value, double NFCVoltage)
        {
            // Returns the current threshold as a percentage of power divided by voltage: power
            // 480, NFCVoltage 24 and Value 100 give 20. Any exception returns 0.
            try
            {
                double Current = this.Configurator.GetDoubleValue(Parameters.OutputCurrent);
                double Power = this.GetNomVoltage() * Current;
                return Power / NFCVoltage / 100 * Value;
            }
            catch (Exception)
            {
                return 0f;
            }
        }
        /// <summary>
        /// Check if there are too much OR-Inputs
        /// </summary>
        /// <returns>true if there is one more OR-input, otherwise false</returns>
        public bool CheckForInvalidOROut0()
        {
            // Loads the seven primary condition flags of the first signal output and their seven
            // "3" partner flags in the same order.
            bool[] value = new bool[7];
            bool[] value2 = new bool[7];

            value[0] = this.Configurator.GetBoolValue(Parameters.Out0_Vout);
            value[1] = this.Configurator.GetBoolValue(Parameters.Out0_Pout);
            value[2] = this.Configurator.GetBoolValue(Parameters.Out0_RunTime);
            value[3] = this.Configurator.GetBoolValue(Parameters.Out0_Temp);
            value[4] = this.Configurator.GetBoolValue(Parameters.Out0_VinOk);
            value[5] = this.Configurator.GetBoolValue(Parameters.Out0_Ovp);
            value[6] = this.Configurator.GetBoolValue(Parameters.Out0_AC3);

            value2[0] = this.Configurator.GetBoolValue(Parameters.Out0_Vout3);
            value2[1] = this.Configurator.GetBoolValue(Parameters.Out0_Pout3);
            value2[2] = this.Configurator.GetBoolValue(Parameters.Out0_RunTime3);
            value2[3] = this.Configurator.GetBoolValue(Parameters.Out0_Temp3);
            value2[4] = this.Configurator.GetBoolValue(Parameters.Out0_VinOk3);
            value2[5] = this.Configurator.GetBoolValue(Parameters.Out0_Ovp3);
            value2[6] = this.Configurator.GetBoolValue(Parameters.Out0_AC33);

            bool first = false;
            bool bIsOR = false;
            int sum = 0;

            // bIsOR becomes true once a second active primary flag is seen, so it means at least
            // two conditions are active.
            for (int i = 0; i < 7; i++)
            {
                if (first == true && value[i] == true)
                {
                    bIsOR = true;
                }

                if (value[i] == true)
                {
                    first = true;
                }
            }

            sum = 0;

            if (bIsOR == true)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (value2[i] == true)
                    {
                        sum++;
                    }
                }
            }

            // Returns false only when two or more primary conditions are active but fewer than two
            // partner flags are set. For example, Vout and Temp active with only Vout3 set gives
            // sum 1 and false. Zero or one active condition always passes.
            if ((bIsOR == true) && (sum < 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if there are too much OR-Inputs
        /// </summary>
        /// <returns>true if there is one more OR-input, otherwise false</returns>
        public bool CheckForInvalidOROut1()
        {
            // Same check as CheckForInvalidOROut0, applied to the Out1 parameters.
            bool[] value = new bool[7];
            bool[] value2 = new bool[7];

            value[0] = this.Configurator.GetBoolValue(Parameters.Out1_Vout);
            value[1] = this.Configurator.GetBoolValue(Parameters.Out1_Pout);
            value[2] = this.Configurator.GetBoolValue(Parameters.Out1_RunTime);
            value[3] = this.Configurator.GetBoolValue(Parameters.Out1_Temp);
            value[4] = this.Configurator.GetBoolValue(Parameters.Out1_VinOk);
            value[5] = this.Configurator.GetBoolValue(Parameters.Out1_Ovp);
            value[6] = this.Configurator.GetBoolValue(Parameters.Out1_AC3);

            value2[0] = this.Configurator.GetBoolValue(Parameters.Out1_Vout3);
            value2[1] = this.Configurator.GetBoolValue(Parameters.Out1_Pout3);
            value2[2] = this.Configurator.GetBoolValue(Parameters.Out1_RunTime3);
            value2[3] = this.Configurator.GetBoolValue(Parameters.Out1_Temp3);
            value2[4] = this.Configurator.GetBoolValue(Parameters.Out1_VinOk3);
            value2[5] = this.Configurator.GetBoolValue(Parameters.Out1_Ovp3);
            value2[6] = this.Configurator.GetBoolValue(Parameters.Out1_AC33);

            bool first = false;
            bool bIsOR = false;
            int sum = 0;

            for (int i = 0; i < 7; i++)
            {
                if (first == true && value[i] == true)
                {
                    bIsOR = true;
                }

                if (value[i] == true)
                {
                    first = true;
                }
            }

            sum = 0;

            if (bIsOR == true)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (value2[i] == true)
                    {
                        sum++;
                    }
                }
            }

            if ((bIsOR == true) && (sum < 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if there are too much OR-Inputs
        /// </summary>
        /// <returns>true if there is one more OR-input, otherwise false</returns>
        public bool CheckForInvalidOROut2()
        {
            // Same check as CheckForInvalidOROut0, applied to the Out2 parameters.
            bool[] value = new bool[7];
            bool[] value2 = new bool[7];

            value[0] = this.Configurator.GetBoolValue(Parameters.Out2_Vout);
            value[1] = this.Configurator.GetBoolValue(Parameters.Out2_Pout);
            value[2] = this.Configurator.GetBoolValue(Parameters.Out2_RunTime);
            value[3] = this.Configurator.GetBoolValue(Parameters.Out2_Temp);
            value[4] = this.Configurator.GetBoolValue(Parameters.Out2_VinOk);
            value[5] = this.Configurator.GetBoolValue(Parameters.Out2_Ovp);
            value[6] = this.Configurator.GetBoolValue(Parameters.Out2_AC3);

            value2[0] = this.Configurator.GetBoolValue(Parameters.Out2_Vout3);
            value2[1] = this.Configurator.GetBoolValue(Parameters.Out2_Pout3);
            value2[2] = this.Configurator.GetBoolValue(Parameters.Out2_RunTime3);
            value2[3] = this.Configurator.GetBoolValue(Parameters.Out2_Temp3);
            value2[4] = this.Configurator.GetBoolValue(Parameters.Out2_VinOk3);
            value2[5] = this.Configurator.GetBoolValue(Parameters.Out2_Ovp3);
            value2[6] = this.Configurator.GetBoolValue(Parameters.Out2_AC33);

            bool first = false;
            bool bIsOR = false;
            int sum = 0;

            for (int i = 0; i < 7; i++)
            {
                if (first == true && value[i] == true)
                {
                    bIsOR = true;
                }

                if (value[i] == true)
                {
                    first = true;
                }
            }

            sum = 0;

            if (bIsOR == true)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (value2[i] == true)
                    {
                        sum++;
                    }
                }
            }

            if ((bIsOR == true) && (sum < 2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the SignalisationView with device specific parameters
        /// </summary>
        private void FillSignalisationView()
        {
            //Out1
            bool firstOut0Set = false;

            //Out2
            bool firstOut1Set = false;

            //Out3
            bool firstOut2Set = false;
            // Scratch value for the runtime limits, which are stored in tenths.
            double valueD = 0f;

            bool threePhase = false;

            // Input-voltage code 1 is treated as three-phase, the same code GetPartNumber and
            // GetPsuType use for their 3AC branches.
            if (this.Configurator.GetIntValue(Parameters.InputVoltage) == 1)
            {
                threePhase = true;
            }
            else
            {
                threePhase = false;
            }

            this.Signalisation.Current = this.Configurator.GetDoubleValue(Parameters.OutputCurrent);
            this.Signalisation.Voltage = this.Configurator.GetDoubleValue(Parameters.OutputVoltage);

            // The three-phase OK signal is offered only for current 20 or 10 on a three-phase
            // unit. EvalSignalisationView writes AC3 flags only while this stays true.
            if (((this.Signalisation.Current == 20.0) || (this.Signalisation.Current == 10.0)) && threePhase == true)
            {
                this.Signalisation.Is3AC_OK_Possible = true;
            }
            else
            {
                this.Signalisation.Is3AC_OK_Possible = false;
            }

            // Nominal output voltage stored in thousandths, shown here in whole units.
            this.Signalisation.VoltageNFC = this.Configurator.GetDoubleValue(Parameters.VoutNomSetNfc) / 1000;
            // Copied from the characteristics page, which FillCharacteristicsView has just filled.
            this.Signalisation.StaticBoost = this.Characteristic.StaticBoost;
            this.Signalisation.DynamicBoost = this.Characteristic.DynamicBoost;
            // Second selections and connections start at None, so an output with a single
            // condition shows no second half.
            this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.None;
            this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.None;
            this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.None;
            this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
            this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
            this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
            // The LastValue fields hold the stored limits even for inactive conditions. Runtime
            // limits are divided by 10, so 480 shows as "48.0".
            this.Signalisation.LastValueVOut1 = this.Configurator.GetIntValue(Parameters.Out0_LimitVout).ToString();
            this.Signalisation.LastValueVOut2 = this.Configurator.GetIntValue(Parameters.Out1_LimitVout).ToString();
            this.Signalisation.LastValueVOut3 = this.Configurator.GetIntValue(Parameters.Out2_LimitVout).ToString();
            this.Signalisation.LastValuePOut1 = this.Configurator.GetIntValue(Parameters.Out0_LimitPout).ToString();
            this.Signalisation.LastValuePOut2 = this.Configurator.GetIntValue(Parameters.Out1_LimitPout).ToString();
            this.Signalisation.LastValuePOut3 = this.Configurator.GetIntValue(Parameters.Out2_LimitPout).ToString();
            valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out0_LimitTotRuntime)) / 10;
            this.Signalisation.LastValueTOut1 = valueD.ToString("N1");
            valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out1_LimitTotRuntime)) / 10;
            this.Signalisation.LastValueTOut2 = valueD.ToString("N1");
            valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out2_LimitTotRuntime)) / 10;
            this.Signalisation.LastValueTOut3 = valueD.ToString("N1");

            //-------------------------Out0---------------------------------

            bool bSelected = false;

            // Conditions are scanned in the fixed order Vout, Pout, RunTime, Temp, VinOk, Ovp,
            // AC3. The first active one becomes the first selection. Each later active one either
            // sets the connection to None or, once any partner "3" flag seen so far (including the
            // first condition's) is set, becomes the second selection with AND, replacing any
            // earlier second.
            if (this.Configurator.GetBoolValue(Parameters.Out0_Vout) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_Vout3);
                if (firstOut0Set == false)
                {
                    this.Signalisation.Out1ValueFirstEnabled = true;
                    this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.Uout;
                    firstOut0Set = true;
                    this.Signalisation.Out1ValueFirst = this.Configurator.GetIntValue(Parameters.Out0_LimitVout).ToString();
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.Uout;
                    this.Signalisation.Out1ValueSecondEnabled = true;
                    this.Signalisation.Out1ValueSecond = this.Configurator.GetIntValue(Parameters.Out0_LimitVout).ToString();
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out0_Pout) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_Pout3);
                // Parameter numbering here is one higher than the output: output 0 uses
                // Out1PoutIoutUser, output 1 Out2PoutIoutUser and output 2 Out3PoutIoutUser, the
                // same pairing EvalSignalisationView writes. True selects the current view of the
                // power condition.
                this.Signalisation.Out1IsCurrentPout = this.Configurator.GetBoolValue(Parameters.Out1PoutIoutUser);

                if (firstOut0Set == false)
                {
                    this.Signalisation.Out1ValueFirstEnabled = true;

                    if (this.Signalisation.Out1IsCurrentPout == true)
                    {
                        this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.Iout;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.PoutP;
                    }

                    this.Signalisation.Out1ValueFirst = this.Configurator.GetIntValue(Parameters.Out0_LimitPout).ToString();
                    firstOut0Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out1ValueSecondEnabled = true;
                    if (this.Signalisation.Out1IsCurrentPout == true)
                    {
                        this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.Iout;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.PoutP;
                    }

                    this.Signalisation.Out1ValueSecond = this.Configurator.GetIntValue(Parameters.Out0_LimitPout).ToString();
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out0_RunTime) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_RunTime3);
                if (firstOut0Set == false)
                {
                    this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.Time;
                    this.Signalisation.Out1ValueFirstEnabled = true;
                    // Runtime limit stored in tenths; 480 shows as "48.0".
                    valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out0_LimitTotRuntime)) / 10;
                    this.Signalisation.Out1ValueFirst = valueD.ToString("N1");
                    firstOut0Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.Time;
                    this.Signalisation.Out1ValueSecondEnabled = true;
                    valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out0_LimitTotRuntime)) / 10;
                    this.Signalisation.Out1ValueSecond = valueD.ToString("N1");
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out0_Temp) == true)
            {
                // Temperature has no limit value, so only the selection and the value field's
                // enabled state are set.
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_Temp3);
                if (firstOut0Set == false)
                {
                    this.Signalisation.Out1ValueFirstEnabled = true;
                    this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.Temp;
                    firstOut0Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out1ValueSecondEnabled = true;
                    this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.Temp;
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out0_VinOk) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_VinOk3);
                // Input-OK, overvoltage and AC3 have no value. The first value field is disabled
                // whenever one of them is active, even when it ends up as the second selection.
                this.Signalisation.Out1ValueFirstEnabled = false;
                if (firstOut0Set == false)
                {
                    this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.Uin;
                    firstOut0Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out1ValueSecondEnabled = false;
                    this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.Uin;
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out0_Ovp) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_Ovp3);
                this.Signalisation.Out1ValueFirstEnabled = false;
                if (firstOut0Set == false)
                {
                    this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.UoutOVP;
                    firstOut0Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out1ValueSecondEnabled = false;
                    this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.UoutOVP;
                }
            }

            // AC3 counts only on units where Is3AC_OK_Possible is true. The shared selection lists
            // are switched to their 3AC versions.
            if ((this.Signalisation.Is3AC_OK_Possible == true) && (this.Configurator.GetBoolValue(Parameters.Out0_AC3) == true))
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out0_AC33);
                this.Signalisation.Out1ValueFirstEnabled = false;
                this.Signalisation.OutSelectionListFirst = this.Signalisation.OutSelectionListFirst3AC;
                if (firstOut0Set == false)
                {
                    this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.AC3;
                    firstOut0Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut1Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out1ValueSecondEnabled = false;
                    this.Signalisation.OutSelectionListSecond = this.Signalisation.OutSelectionListSecond3AC;
                    this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.AC3;
                }
            }

            if (firstOut0Set == false) // No value seleceted, so seleced None
            {
                this.Signalisation.SelectedOut1First = SignalisationViewModel.OutSelValue.None;
                this.Signalisation.SelectedOut1Second = SignalisationViewModel.OutSelValue.None;
            }

            //---------------------------------------------------------

            //-------------------------------Out1------------------------------
            bSelected = false;
            bool bIsDigital = false;
            // Control 0 makes the second output analog. In that case its digital condition flags
            // are not read at all.
            if (this.Configurator.GetIntValue(Parameters.Control) == 0)
            {
                this.Signalisation.Out2Analog = true;
                bIsDigital = false;
                this.Signalisation.Out2Digital = bIsDigital;

                // Routing 0, 1 and 2 select voltage, current and power; any other code leaves the
                // previous selection text.
                int nMode = this.Configurator.GetIntValue(Parameters.Routing);
                switch (nMode)
                {
                    case 0:
                        this.Signalisation.Out2AnalogOutTypeSelected = PCLRes.TXS_UOut;
                        break;
                    case 1:
                        this.Signalisation.Out2AnalogOutTypeSelected = PCLRes.TXS_IOut;
                        break;
                    case 2:
                        this.Signalisation.Out2AnalogOutTypeSelected = PCLRes.TXS_POutP;
                        break;
                }

                // Gain and offset are signed 16-bit values. The end value is derived first, and
                // the start value from the end value's text, the reverse of GetAnalogGain and
                // GetAnalogOffset. With gain 82 and offset 4 in mode 1, end = round(16 / 82 /
                // 0.009765625) = 20 and start = round(20 − 19.98) = 0.
                short AnalogGain = this.Configurator.GetSIntValue(Parameters.AnalogGain);
                short AnalogOffset = this.Configurator.GetSIntValue(Parameters.AnalogOffset);

                double tempGain = Convert.ToDouble(AnalogGain);
                double tempOffset = Convert.ToDouble(AnalogOffset);
                this.Signalisation.Out2AnalogEnd = this.GetAnalogEndValue(nMode, tempOffset, tempGain).ToString();
                // Parses the end text just set, in the current culture. It is a whole number
                // because GetAnalogEndValue rounds.
                this.Signalisation.Out2AnalogStart = this.GetAnalogStartValue(nMode, tempGain, Convert.ToDouble(this.Signalisation.Out2AnalogEnd)).ToString();
            }
            else
            {
                // Digital mode uses the same scan as the first output, over the Out1 parameters.
                this.Signalisation.Out2Analog = false;
                bIsDigital = true;
                this.Signalisation.Out2Digital = bIsDigital;

                if (this.Configurator.GetBoolValue(Parameters.Out1_Vout) == true)
                {
                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_Vout3);
                    if (firstOut1Set == false)
                    {
                        this.Signalisation.Out2ValueFirstEnabled = true;
                        this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.Uout;
                        firstOut1Set = true;
                        this.Signalisation.Out2ValueFirst = this.Configurator.GetIntValue(Parameters.Out1_LimitVout).ToString();
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.Uout;
                        this.Signalisation.Out2ValueSecondEnabled = true;
                        this.Signalisation.Out2ValueSecond = this.Configurator.GetIntValue(Parameters.Out1_LimitVout).ToString();
                    }
                }

                if (this.Configurator.GetBoolValue(Parameters.Out1_Pout) == true)
                {
                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_Pout3);
                    this.Signalisation.Out2IsCurrentPout = this.Configurator.GetBoolValue(Parameters.Out2PoutIoutUser);

                    if (firstOut1Set == false)
                    {
                        this.Signalisation.Out2ValueFirstEnabled = true;

                        if (this.Signalisation.Out2IsCurrentPout == true)
                        {
                            this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.Iout;
                        }
                        else
                        {
                            this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.PoutP;
                        }

                        this.Signalisation.Out2ValueFirst = this.Configurator.GetIntValue(Parameters.Out1_LimitPout).ToString();
                        firstOut1Set = true;
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.Out2ValueSecondEnabled = true;
                        if (this.Signalisation.Out2IsCurrentPout == true)
                        {
                            this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.Iout;
                        }
                        else
                        {
                            this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.PoutP;
                        }

                        this.Signalisation.Out2ValueSecond = this.Configurator.GetIntValue(Parameters.Out1_LimitPout).ToString();
                    }
                }

                if (this.Configurator.GetBoolValue(Parameters.Out1_RunTime) == true)
                {
                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_RunTime3);
                    if (firstOut1Set == false)
                    {
                        this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.Time;
                        this.Signalisation.Out2ValueFirstEnabled = true;
                        valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out1_LimitTotRuntime)) / 10;
                        this.Signalisation.Out2ValueFirst = valueD.ToString("N1");
                        firstOut1Set = true;
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.Time;
                        this.Signalisation.Out2ValueSecondEnabled = true;
                        valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out1_LimitTotRuntime)) / 10;
                        this.Signalisation.Out2ValueSecond = valueD.ToString("N1");
                    }
                }

                if (this.Configurator.GetBoolValue(Parameters.Out1_Temp) == true)
                {
                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_Temp3);
                    if (firstOut1Set == false)
                    {
                        this.Signalisation.Out2ValueFirstEnabled = true;
                        this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.Temp;
                        firstOut1Set = true;
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.Out2ValueSecondEnabled = true;
                        this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.Temp;
                    }
                }

                if (this.Configurator.GetBoolValue(Parameters.Out1_VinOk) == true)
                {
                    // The input-voltage notice appears at most once per instance;
                    // InfoMessageAlreadyViewed is never reset in this class.
                    if (this.InfoMessageAlreadyViewed == false)
                    {
                        // Greyed is set before InfoMessageView runs. That call sets it again when
                        // it opens the page, or clears it if the message page was already open.
                        this.Greyed = true;
                        this.InfoMessage.Message = PCLRes.TXS_ERRInputVoltageOK;
                        this.InfoMessageView();
                        this.InfoMessageAlreadyViewed = true;
                    }

                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_VinOk3);
                    this.Signalisation.Out2ValueFirstEnabled = false;
                    if (firstOut1Set == false)
                    {
                        // On the second output, input-OK is shown as the power selection, not as
                        // Uin.
                        this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.PoutP; //Changed for V 1.2
                        firstOut1Set = true;
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.Out2ValueSecondEnabled = false;

                        // If the first selection is already the power selection, showing it again
                        // as the second would duplicate it, so the connection and second selection
                        // fall back to None.
                        if (this.Signalisation.SelectedOut2First != SignalisationViewModel.OutSelValue.PoutP) // Changed for V 1.2
                        {
                            this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.PoutP;
                        }
                        else
                        {
                            this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                            this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.None;
                        }
                    }
                }

                if (this.Configurator.GetBoolValue(Parameters.Out1_Ovp) == true)
                {
                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_Ovp3);
                    this.Signalisation.Out2ValueFirstEnabled = false;
                    if (firstOut1Set == false)
                    {
                        this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.UoutOVP;
                        firstOut1Set = true;
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.UoutOVP;
                        this.Signalisation.Out2ValueSecondEnabled = false;
                    }
                }

                if ((this.Signalisation.Is3AC_OK_Possible == true) && (this.Configurator.GetBoolValue(Parameters.Out1_AC3) == true))
                {
                    bSelected |= this.Configurator.GetBoolValue(Parameters.Out1_AC33);
                    this.Signalisation.OutSelectionListFirst = this.Signalisation.OutSelectionListFirst3AC;
                    this.Signalisation.Out2ValueFirstEnabled = false;
                    if (firstOut1Set == false)
                    {
                        this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.AC3;
                        firstOut1Set = true;
                    }
                    else if (bSelected == false)
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.NONE;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut2Connection = SignalisationViewModel.OutConnectValue.AND;
                        this.Signalisation.Out2ValueSecondEnabled = false;
                        this.Signalisation.OutSelectionListSecond = this.Signalisation.OutSelectionListSecond3AC;
                        this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.AC3;
                    }
                }

                if (firstOut1Set == false) // No value seleceted, so seleced None
                {
                    this.Signalisation.SelectedOut2First = SignalisationViewModel.OutSelValue.None;
                    this.Signalisation.SelectedOut2Second = SignalisationViewModel.OutSelValue.None;
                }
            }
            //----------------------------------------------------------------

            //-------------------------------Out2------------------------------

            bSelected = false;

            // The third output uses the same scan as the first and has no analog mode.
            if (this.Configurator.GetBoolValue(Parameters.Out2_Vout) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_Vout3);
                if (firstOut2Set == false)
                {
                    this.Signalisation.Out3ValueFirstEnabled = true;
                    this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.Uout;
                    firstOut2Set = true;
                    this.Signalisation.Out3ValueFirst = this.Configurator.GetIntValue(Parameters.Out2_LimitVout).ToString();
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.Uout;
                    this.Signalisation.Out3ValueSecondEnabled = true;
                    this.Signalisation.Out3ValueSecond = this.Configurator.GetIntValue(Parameters.Out2_LimitVout).ToString();
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out2_Pout) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_Pout3);
                this.Signalisation.Out3IsCurrentPout = this.Configurator.GetBoolValue(Parameters.Out3PoutIoutUser);

                if (firstOut2Set == false)
                {
                    this.Signalisation.Out3ValueFirstEnabled = true;
                    if (this.Signalisation.Out3IsCurrentPout == true)
                    {
                        this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.Iout;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.PoutP;
                    }

                    this.Signalisation.Out3ValueFirst = this.Configurator.GetIntValue(Parameters.Out2_LimitPout).ToString();
                    firstOut2Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out3ValueSecondEnabled = true;
                    if (this.Signalisation.Out3IsCurrentPout == true)
                    {
                        this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.Iout;
                    }
                    else
                    {
                        this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.PoutP;
                    }

                    this.Signalisation.Out3ValueSecond = this.Configurator.GetIntValue(Parameters.Out2_LimitPout).ToString();
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out2_RunTime) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_RunTime3);
                if (firstOut2Set == false)
                {
                    this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.Time;
                    this.Signalisation.Out3ValueFirstEnabled = true;
                    valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out2_LimitTotRuntime)) / 10;
                    this.Signalisation.Out3ValueFirst = valueD.ToString("N1");
                    firstOut2Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.Time;
                    this.Signalisation.Out3ValueSecondEnabled = true;
                    valueD = Convert.ToDouble(this.Configurator.GetIntValue(Parameters.Out2_LimitTotRuntime)) / 10;
                    this.Signalisation.Out3ValueSecond = valueD.ToString("N1");
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out2_Temp) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_Temp3);
                if (firstOut2Set == false)
                {
                    this.Signalisation.Out3ValueFirstEnabled = true;
                    this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.Temp;
                    firstOut2Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out3ValueSecondEnabled = true;
                    this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.Temp;
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out2_VinOk) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_VinOk3);
                this.Signalisation.Out3ValueFirstEnabled = false;
                if (firstOut2Set == false)
                {
                    this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.Uin;
                    firstOut2Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out3ValueSecondEnabled = false;
                    this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.Uin;
                }
            }

            if (this.Configurator.GetBoolValue(Parameters.Out2_Ovp) == true)
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_Ovp3);
                this.Signalisation.Out3ValueFirstEnabled = false;
                if (firstOut2Set == false)
                {
                    this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.UoutOVP;
                    firstOut2Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out3ValueSecondEnabled = false;
                    this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.UoutOVP;
                }
            }

            if ((this.Signalisation.Is3AC_OK_Possible == true) && (this.Configurator.GetBoolValue(Parameters.Out2_AC3) == true))
            {
                bSelected |= this.Configurator.GetBoolValue(Parameters.Out2_AC33);
                this.Signalisation.OutSelectionListFirst = this.Signalisation.OutSelectionListFirst3AC;
                this.Signalisation.Out3ValueFirstEnabled = false;
                if (firstOut2Set == false)
                {
                    this.Signalisation.SelectedOut3First = SignalisationViewModel.OutSelValue.AC3;
                    firstOut2Set = true;
                }
                else if (bSelected == false)
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                }
                else
                {
                    this.Signalisation.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.AND;
                    this.Signalisation.Out3ValueSecondEnabled = false;
                    this.Signalisation.OutSelectionListSecond = this.Signalisation.OutSelectionListSecond3AC;
                    this.Signalisation.SelectedOut3Second = SignalisationViewModel.OutSelValue.AC3;
                }
            }

            // Total set shows LOW and clear shows HIGH; EvalSignalisationView writes the same
            // mapping back.
            if (this.Configurator.GetBoolValue(Parameters.Out0_Total) == true)
            {
                this.Signalisation.SelectedOut1Invert = SignalisationViewModel.OutInvertValue.LOW;
            }
            else
            {
                this.Signalisation.SelectedOut1Invert = SignalisationViewModel.OutInvertValue.HIGH;
            }

            if (this.Configurator.GetBoolValue(Parameters.Out1_Total) == true)
            {
                this.Signalisation.SelectedOut2Invert = SignalisationViewModel.OutInvertValue.LOW;
            }
            else
            {
                this.Signalisation.SelectedOut2Invert = SignalisationViewModel.OutInvertValue.HIGH;
            }

            if (this.Configurator.GetBoolValue(Parameters.Out2_Total) == true)
            {
                this.Signalisation.SelectedOut3Invert = SignalisationViewModel.OutInvertValue.LOW;
            }
            else
            {
                this.Signalisation.SelectedOut3Invert = SignalisationViewModel.OutInvertValue.HIGH;
            }
        }

        /// <summary>
        /// Defines which parameters are transferred when writing to the EEPROM
        /// for the devices from family Quint4
        /// </summary>
        public void EvalDeviceDataView()
        {
            // DeviceMark
            this.SetDeviceMark(this.DeviceData.DeviceMark);

            // Password and Password protection
            if (this.DeviceData.PasswordProtection == false)
            {
                // Without protection, an access code of 1 or 2 becomes 2 and any other code
                // becomes 0, and all six password parameters are zeroed.
                int acc = this.Configurator.GetIntValue(Parameters.Lock_Access);
                if ((acc == 1) || (acc == 2))
                {
                    this.Configurator.SetIntValue(Parameters.Lock_Access, 2);
                }
                else
                {
                    this.Configurator.SetIntValue(Parameters.Lock_Access, 0);
                }

                this.Configurator.SetIntValue(Parameters.LockPW_1, 0);
                this.Configurator.SetIntValue(Parameters.LockPW_2, 0);
                this.Configurator.SetIntValue(Parameters.LockPW_3, 0);
                this.Configurator.SetIntValue(Parameters.LockPW_4, 0);
                this.Configurator.SetIntValue(Parameters.LockPW_5, 0);
                this.Configurator.SetIntValue(Parameters.LockPW_6, 0);
            }
            else
            {
                // With protection, the page's OldPassword is stored through setPassword, which
                // also writes access code 1. An empty password writes nothing, so the stored
                // password and access code stay as they were.
                this.setPassword(this.DeviceData.OldPassword);

                // Set to false directly after the password is stored, with an explicit
                // notification so the binding refreshes.
                this.WritingAllowed = false;
                this.RaisePropertyChanged("WritingAllowed");
            }
        }

        /// <summary>
        /// Defines which parameters are transferred when writing to
        /// the EEPROM
        /// </summary>
        public void EvalOutputVoltageView()
        {
            int TempV = 0;
            int UserV = 0;
            double dValue = 0f;

            // The drop text is multiplied by 1000, so "-0.50" is written as −500.
            dValue = Convert.ToDouble(this.OutputVoltage.OutputVoltageDrop) * 1000;
            this.Configurator.SetDoubleValue(Parameters.VoutDrop, dValue);

            // The nominal voltage is truncated to an int after × 1000 and then snapped to a
            // multiple of 3: "24.10" gives 24100, 24100 / 3 = 8033.33 rounds to 8033, and 24099 is
            // stored. The same value goes into both nominal parameters.
            TempV = (int)(Convert.ToDouble(this.OutputVoltage.OutputVoltageNFC) * 1000);
            UserV = this.CalculateRoundedValue(TempV, 3);
            this.Configurator.SetIntValue(Parameters.VoutNomSetNfc, UserV);
            this.Configurator.SetIntValue(Parameters.VoutNom, UserV);

            // One is subtracted after × 1000, so "29.60" is stored as 29599. FillOutputVoltageView
            // shows it again as "29.60".
            TempV = (int)(Convert.ToDouble(this.OutputVoltage.OutputVoltageMax) * 1000) - 1;
            this.Configurator.SetIntValue(Parameters.VoPotiMaxSet, TempV);
                
            TempV = (int)(Convert.ToDouble(this.OutputVoltage.OutputVoltageMin) * 1000) - 1;
            this.Configurator.SetIntValue(Parameters.VoPotiMinSet, TempV);

            // Every write sets both the voltage-drop activation flag and the NFC-data flag to
            // true.
            this.Configurator.SetBoolValue(Parameters.VoltageDropActivation, VoltageDropActivationValue);
            this.Configurator.SetBoolValue(Parameters.WriteNfcData, true);
        }

        /// <summary>
        /// For scale ≥ 1, rounds value to the nearest multiple of scale: 24100 with scale 3 gives
        /// 24099. For scale below 1, returns value / scale rounded, without multiplying back.
        /// Math.Round uses banker's rounding, so a quotient ending in .5 goes to the even integer.
        /// </summary>
        private int CalculateRoundedValue(double value, double scale)
        {
            if(scale < 1)
                return (int)Math.Round(value / scale);
            else
                return (int)Math.Round(value / scale, 0) * (int)scale;
        }

        /// <summary>
        /// Defines which parameters are transferred when writing to
        /// the EEPROM
        /// </summary>
        public void EvalCharacteristicsView()
        {
            // Later checks win. If more than one mode flag is set, hiccup (4) beats fuse (2),
            // which beats the U/I characteristic (1); with none set, 0 is written.
            int mode = 0;
            if (this.Characteristic.UiCharacteristicsEnabled == true)
            {
                mode = 1;
            }

            if (this.Characteristic.FusemodeEnabled == true)
            {
                mode = 2;
            }

            if (this.Characteristic.HicupEnabled == true)
            {
                mode = 4;
            }

            this.Configurator.SetIntValue(Parameters.Mode, mode);

            // Fuse time, factor and derating are written only in fuse mode and only when DelayTime
            // is not empty; otherwise the stored fuse parameters stay unchanged.
            if (mode == 2)
            {
                if (!string.IsNullOrEmpty(this.Characteristic.DelayTime))
                {
                    // Seconds text to thousandths: "1.5" becomes 1500. Convert.ToInt32 rounds
                    // halves to even.
                    int delayTime = Convert.ToInt32(Convert.ToDouble(this.Characteristic.DelayTime) * 1000);
                    this.Configurator.SetIntValue(Parameters.TFuseMax, delayTime);

                    int fuseCurrentPercent = Convert.ToInt32(this.Characteristic.FuseCurrentPercent);
                    this.Configurator.SetIntValue(Parameters.FuseTriggerFactor, fuseCurrentPercent);
                    this.Configurator.SetBoolValue(Parameters.FusePowerReference, this.Characteristic.FuseCurrentDerated);
                }
            }

            this.Configurator.SetBoolValue(Parameters.Sfb, this.Characteristic.SfbBoost);
            this.Configurator.SetBoolValue(Parameters.ExtraBoost, this.Characteristic.DynamicBoost);
            this.Configurator.SetBoolValue(Parameters.PowerBoost, this.Characteristic.StaticBoost);
        }

        /// <summary>
        /// Defines which parameters are transferred when writing to
        /// the EEPROM
        /// </summary>
        public void EvalSignalisationView()
        {
            int intValue = 0;
            int intValueTOut = 0;
            int intMode = 0;

            bool SelectedOR = false;
            
            // Reset all Values
            this.Configurator.SetBoolValue(Parameters.Out0_Vout, false);
            // All primary, "2" and "3" flags of the three outputs are cleared first, so afterwards
            // only the conditions chosen on the page are set. Limit values and the PoutIout flags
            // are not reset here.
            this.Configurator.SetBoolValue(Parameters.Out0_Pout, false);
            this.Configurator.SetBoolValue(Parameters.Out0_RunTime, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Temp, false);
            this.Configurator.SetBoolValue(Parameters.Out0_VinOk, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Ovp, false);
            this.Configurator.SetBoolValue(Parameters.Out0_AC3, false);

            this.Configurator.SetBoolValue(Parameters.Out0_Vout2, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Pout2, false);
            this.Configurator.SetBoolValue(Parameters.Out0_RunTime2, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Temp2, false);
            this.Configurator.SetBoolValue(Parameters.Out0_VinOk2, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Ovp2, false);
            this.Configurator.SetBoolValue(Parameters.Out0_AC32, false);

            this.Configurator.SetBoolValue(Parameters.Out0_Vout3, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Pout3, false);
            this.Configurator.SetBoolValue(Parameters.Out0_RunTime3, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Temp3, false);
            this.Configurator.SetBoolValue(Parameters.Out0_VinOk3, false);
            this.Configurator.SetBoolValue(Parameters.Out0_Ovp3, false);
            this.Configurator.SetBoolValue(Parameters.Out0_AC33, false);

            this.Configurator.SetBoolValue(Parameters.Out1_Vout, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Pout, false);
            this.Configurator.SetBoolValue(Parameters.Out1_RunTime, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Temp, false);
            this.Configurator.SetBoolValue(Parameters.Out1_VinOk, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Ovp, false);
            this.Configurator.SetBoolValue(Parameters.Out1_AC3, false);

            this.Configurator.SetBoolValue(Parameters.Out1_Vout2, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Pout2, false);
            this.Configurator.SetBoolValue(Parameters.Out1_RunTime2, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Temp2, false);
            this.Configurator.SetBoolValue(Parameters.Out1_VinOk2, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Ovp2, false);
            this.Configurator.SetBoolValue(Parameters.Out1_AC32, false);

            this.Configurator.SetBoolValue(Parameters.Out1_Vout3, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Pout3, false);
            this.Configurator.SetBoolValue(Parameters.Out1_RunTime3, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Temp3, false);
            this.Configurator.SetBoolValue(Parameters.Out1_VinOk3, false);
            this.Configurator.SetBoolValue(Parameters.Out1_Ovp3, false);
            this.Configurator.SetBoolValue(Parameters.Out1_AC33, false);

            this.Configurator.SetBoolValue(Parameters.Out2_Vout, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Pout, false);
            this.Configurator.SetBoolValue(Parameters.Out2_RunTime, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Temp, false);
            this.Configurator.SetBoolValue(Parameters.Out2_VinOk, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Ovp, false);
            this.Configurator.SetBoolValue(Parameters.Out2_AC3, false);

            this.Configurator.SetBoolValue(Parameters.Out2_Vout2, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Pout2, false);
            this.Configurator.SetBoolValue(Parameters.Out2_RunTime2, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Temp2, false);
            this.Configurator.SetBoolValue(Parameters.Out2_VinOk2, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Ovp2, false);
            this.Configurator.SetBoolValue(Parameters.Out2_AC32, false);

            this.Configurator.SetBoolValue(Parameters.Out2_Vout3, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Pout3, false);
            this.Configurator.SetBoolValue(Parameters.Out2_RunTime3, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Temp3, false);
            this.Configurator.SetBoolValue(Parameters.Out2_VinOk3, false);
            this.Configurator.SetBoolValue(Parameters.Out2_Ovp3, false);
            this.Configurator.SetBoolValue(Parameters.Out2_AC33, false);

            //-------------------------------Out0------------------------------
            if (this.Signalisation.SelectedOut1Connection == SignalisationViewModel.OutConnectValue.AND)
            {
                // SelectedOR is true exactly when the page shows an AND connection. It is the
                // value written to the partner "3" flags below.
                SelectedOR = true;
            }
            else
            {
                SelectedOR = false;
            }

            // The first selection sets its primary flag and limit. Its partner flag is written
            // only when a second selection exists.
            switch (this.Signalisation.SelectedOut1First)
            {
                case SignalisationViewModel.OutSelValue.Uout:
                    this.Configurator.SetBoolValue(Parameters.Out0_Vout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out1ValueFirst);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitVout, intValue);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_Vout3, SelectedOR);
                    }

                    break;
                    
                case SignalisationViewModel.OutSelValue.PoutP:
                    this.Configurator.SetBoolValue(Parameters.Out0_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out1ValueFirst);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, false);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_Pout3, SelectedOR);
                        this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, false);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Iout:
                    this.Configurator.SetBoolValue(Parameters.Out0_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out1ValueFirst);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, true);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_Pout3, SelectedOR);
                        this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, true);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Time:
                    this.Configurator.SetBoolValue(Parameters.Out0_RunTime, true);
                    // Runtime text is parsed and multiplied by 10, so "48.0" becomes 480.
                    intValueTOut = Convert.ToInt32(Convert.ToDouble(this.Signalisation.Out1ValueFirst) * 10);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitTotRuntime, intValueTOut);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_RunTime3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Temp:
                    this.Configurator.SetBoolValue(Parameters.Out0_Temp, true);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_Temp3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Uin:
                    this.Configurator.SetBoolValue(Parameters.Out0_VinOk, true);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_VinOk3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.UoutOVP:
                    this.Configurator.SetBoolValue(Parameters.Out0_Ovp, true);
                    if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_Ovp3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.AC3:
                    // AC3 is written only when the unit supports it; an AC3 selection on any other
                    // unit writes no flag.
                    if (this.Signalisation.Is3AC_OK_Possible == true)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_AC3, true);
                        if (this.Signalisation.SelectedOut1Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out0_AC33, SelectedOR);
                        }
                    }

                    break;
            }

            // The second selection always writes its own flag, limit and partner flag. If both
            // selections use the same condition, the second limit overwrites the first one written
            // above.
            switch (this.Signalisation.SelectedOut1Second)
            {
                case SignalisationViewModel.OutSelValue.Uout:
                    this.Configurator.SetBoolValue(Parameters.Out0_Vout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out1ValueSecond);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitVout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out0_Vout3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.PoutP:
                    this.Configurator.SetBoolValue(Parameters.Out0_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out1ValueSecond);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out0_Pout3, SelectedOR);
                    this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, false);
                    break;

                case SignalisationViewModel.OutSelValue.Iout:
                    this.Configurator.SetBoolValue(Parameters.Out0_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out1ValueSecond);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out0_Pout3, SelectedOR);
                    this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, true);
                    break;

                case SignalisationViewModel.OutSelValue.Time:
                    this.Configurator.SetBoolValue(Parameters.Out0_RunTime, true);
                    intValueTOut = Convert.ToInt32(Convert.ToDouble(this.Signalisation.Out1ValueSecond) * 10);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitTotRuntime, intValueTOut);
                    this.Configurator.SetBoolValue(Parameters.Out0_RunTime3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.Temp:
                    this.Configurator.SetBoolValue(Parameters.Out0_Temp, true);
                    this.Configurator.SetBoolValue(Parameters.Out0_Temp3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.Uin:
                    this.Configurator.SetBoolValue(Parameters.Out0_VinOk, true);
                    this.Configurator.SetBoolValue(Parameters.Out0_VinOk3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.UoutOVP:
                    this.Configurator.SetBoolValue(Parameters.Out0_Ovp, true);
                    this.Configurator.SetBoolValue(Parameters.Out0_Ovp3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.AC3:
                    if (this.Signalisation.Is3AC_OK_Possible == true)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out0_AC3, true);
                        this.Configurator.SetBoolValue(Parameters.Out0_AC33, SelectedOR);
                    }

                    break;
            }

            //-------------------------------Out1------------------------------

            if (this.Signalisation.SelectedOut2Connection == SignalisationViewModel.OutConnectValue.AND)
            {
                SelectedOR = true;
            }
            else
            {
                SelectedOR = false;
            }

            // Digital mode writes Control 1 and the condition flags. Analog mode writes Control 0
            // plus routing, gain and offset, leaving this output's condition flags cleared.
            if (this.Signalisation.Out2Digital)
            {
                this.Configurator.SetIntValue(Parameters.Control, 1);

                switch (this.Signalisation.SelectedOut2First)
                {
                    case SignalisationViewModel.OutSelValue.Uout:
                        this.Configurator.SetBoolValue(Parameters.Out1_Vout, true);
                        intValue = Convert.ToInt32(this.Signalisation.Out2ValueFirst);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitVout, intValue);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_Vout3, SelectedOR);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.PoutP:
                        this.Configurator.SetBoolValue(Parameters.Out1_Pout, true);
                        intValue = Convert.ToInt32(this.Signalisation.Out2ValueFirst);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitPout, intValue);
                        this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, false);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_Pout3, SelectedOR);
                            this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, false);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.Iout:
                        this.Configurator.SetBoolValue(Parameters.Out1_Pout, true);
                        intValue = Convert.ToInt32(this.Signalisation.Out2ValueFirst);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitPout, intValue);
                        this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, true);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_Pout3, SelectedOR);
                            this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, true);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.Time:
                        this.Configurator.SetBoolValue(Parameters.Out1_RunTime, true);
                        intValueTOut = Convert.ToInt32(Convert.ToDouble(this.Signalisation.Out2ValueFirst) * 10);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitTotRuntime, intValueTOut);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_RunTime3, SelectedOR);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.Temp:
                        this.Configurator.SetBoolValue(Parameters.Out1_Temp, true);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_Temp3, SelectedOR);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.Uin:
                        this.Configurator.SetBoolValue(Parameters.Out1_VinOk, true);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_VinOk3, SelectedOR);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.UoutOVP:
                        this.Configurator.SetBoolValue(Parameters.Out1_Ovp, true);
                        if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_Ovp3, SelectedOR);
                        }

                        break;

                    case SignalisationViewModel.OutSelValue.AC3:
                        if (this.Signalisation.Is3AC_OK_Possible == true)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_AC3, true);
                            if (this.Signalisation.SelectedOut2Second != SignalisationViewModel.OutSelValue.None)
                            {
                                this.Configurator.SetBoolValue(Parameters.Out1_AC33, SelectedOR);
                            }
                        }

                        break;
                }

                switch (this.Signalisation.SelectedOut2Second)
                {
                    case SignalisationViewModel.OutSelValue.Uout:
                        this.Configurator.SetBoolValue(Parameters.Out1_Vout, true);
                        intValue = Convert.ToInt32(this.Signalisation.Out2ValueSecond);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitVout, intValue);
                        this.Configurator.SetBoolValue(Parameters.Out1_Vout3, SelectedOR);
                        break;

                    case SignalisationViewModel.OutSelValue.PoutP:
                        this.Configurator.SetBoolValue(Parameters.Out1_Pout, true);
                        intValue = Convert.ToInt32(this.Signalisation.Out2ValueSecond);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitPout, intValue);
                        this.Configurator.SetBoolValue(Parameters.Out1_Pout3, SelectedOR);
                        this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, false);
                        break;

                    case SignalisationViewModel.OutSelValue.Iout:
                        this.Configurator.SetBoolValue(Parameters.Out1_Pout, true);
                        intValue = Convert.ToInt32(this.Signalisation.Out2ValueSecond);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitPout, intValue);
                        this.Configurator.SetBoolValue(Parameters.Out1_Pout3, SelectedOR);
                        this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, true);
                        break;

                    case SignalisationViewModel.OutSelValue.Time:
                        this.Configurator.SetBoolValue(Parameters.Out1_RunTime, true);
                        intValueTOut = Convert.ToInt32(Convert.ToDouble(this.Signalisation.Out2ValueSecond) * 10);
                        this.Configurator.SetIntValue(Parameters.Out1_LimitTotRuntime, intValueTOut);
                        this.Configurator.SetBoolValue(Parameters.Out1_RunTime3, SelectedOR);
                        break;

                    case SignalisationViewModel.OutSelValue.Temp:
                        this.Configurator.SetBoolValue(Parameters.Out1_Temp, true);
                        this.Configurator.SetBoolValue(Parameters.Out1_Temp3, SelectedOR);
                        break;

                    case SignalisationViewModel.OutSelValue.Uin:
                        this.Configurator.SetBoolValue(Parameters.Out1_VinOk, true);
                        this.Configurator.SetBoolValue(Parameters.Out1_VinOk3, SelectedOR);
                        break;

                    case SignalisationViewModel.OutSelValue.UoutOVP:
                        this.Configurator.SetBoolValue(Parameters.Out1_Ovp, true);
                        this.Configurator.SetBoolValue(Parameters.Out1_Ovp3, SelectedOR);
                        break;

                    case SignalisationViewModel.OutSelValue.AC3:
                        if (this.Signalisation.Is3AC_OK_Possible == true)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out1_AC3, true);
                            this.Configurator.SetBoolValue(Parameters.Out1_AC33, SelectedOR);
                        }

                        break;
                }
            }
            else
            {
                this.Configurator.SetIntValue(Parameters.Control, 0);
                // Routing defaults to 2. The checks run in the order voltage, current, power, so
                // the last enabled one wins.
                intMode = 2;
                if (this.Signalisation.Out2AnalogUoutEnabled == true)
                {
                    intMode = 0;
                }

                if (this.Signalisation.Out2AnalogIoutEnabled == true)
                {
                    intMode = 1;
                }

                if (this.Signalisation.Out2AnalogPoutEnabled == true)
                {
                    intMode = 2;
                }

                this.Configurator.SetIntValue(Parameters.Routing, intMode);
                // With start 0 and end 20 in current mode, gain = 102.4 × 16 / 20 = 81.92 and
                // offset = 20 − 81.92 × 0.009765625 × 20 = 4, stored as 82 and 4.
                double valueGain = this.GetAnalogGain(intMode, Convert.ToDouble(this.Signalisation.Out2AnalogStart), Convert.ToDouble(this.Signalisation.Out2AnalogEnd));
                double valueOffset = this.GetAnalogOffset(intMode, valueGain, Convert.ToDouble(this.Signalisation.Out2AnalogEnd));

                int valueGainInt = Convert.ToInt32(Math.Round(valueGain));
                int valueOffsetInt = Convert.ToInt32(Math.Round(valueOffset));

                this.Configurator.SetIntValue(Parameters.AnalogOffset, valueOffsetInt);
                this.Configurator.SetIntValue(Parameters.AnalogGain, valueGainInt);
            }

            //-------------------------------Out3------------------------------
            if (this.Signalisation.SelectedOut3Connection == SignalisationViewModel.OutConnectValue.AND)
            {
                SelectedOR = true;
            }
            else
            {
                SelectedOR = false;
            }

            switch (this.Signalisation.SelectedOut3First)
            {
                case SignalisationViewModel.OutSelValue.Uout:
                    this.Configurator.SetBoolValue(Parameters.Out2_Vout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out3ValueFirst);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitVout, intValue);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_Vout3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.PoutP:
                    this.Configurator.SetBoolValue(Parameters.Out2_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out3ValueFirst);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, false);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_Pout3, SelectedOR);
                        this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, false);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Iout:
                    this.Configurator.SetBoolValue(Parameters.Out2_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out3ValueFirst);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, true);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_Pout3, SelectedOR);
                        this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, true);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Time:
                    this.Configurator.SetBoolValue(Parameters.Out2_RunTime, true);
                    intValueTOut = Convert.ToInt32(Convert.ToDouble(this.Signalisation.Out3ValueFirst) * 10);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitTotRuntime, intValueTOut);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_RunTime3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Temp:
                    this.Configurator.SetBoolValue(Parameters.Out2_Temp, true);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_Temp3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.Uin:
                    this.Configurator.SetBoolValue(Parameters.Out2_VinOk, true);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_VinOk3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.UoutOVP:
                    this.Configurator.SetBoolValue(Parameters.Out2_Ovp, true);
                    if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_Ovp3, SelectedOR);
                    }

                    break;

                case SignalisationViewModel.OutSelValue.AC3:
                    if (this.Signalisation.Is3AC_OK_Possible == true)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_AC3, true);
                        if (this.Signalisation.SelectedOut3Second != SignalisationViewModel.OutSelValue.None)
                        {
                            this.Configurator.SetBoolValue(Parameters.Out2_AC33, SelectedOR);
                        }
                    }

                    break;
            }

            switch (this.Signalisation.SelectedOut3Second)
            {
                case SignalisationViewModel.OutSelValue.Uout:
                    this.Configurator.SetBoolValue(Parameters.Out2_Vout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out3ValueSecond);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitVout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out2_Vout3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.PoutP:
                    this.Configurator.SetBoolValue(Parameters.Out2_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out3ValueSecond);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out2_Pout3, SelectedOR);
                    this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, false);
                    break;

                case SignalisationViewModel.OutSelValue.Iout:
                    this.Configurator.SetBoolValue(Parameters.Out2_Pout, true);
                    intValue = Convert.ToInt32(this.Signalisation.Out3ValueSecond);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitPout, intValue);
                    this.Configurator.SetBoolValue(Parameters.Out2_Pout3, SelectedOR);
                    this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, true);
                    break;

                case SignalisationViewModel.OutSelValue.Time:
                    this.Configurator.SetBoolValue(Parameters.Out2_RunTime, true);
                    intValueTOut = Convert.ToInt32(Convert.ToDouble(this.Signalisation.Out3ValueSecond) * 10);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitTotRuntime, intValueTOut);
                    this.Configurator.SetBoolValue(Parameters.Out2_RunTime3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.Temp:
                    this.Configurator.SetBoolValue(Parameters.Out2_Temp, true);
                    this.Configurator.SetBoolValue(Parameters.Out2_Temp3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.Uin:
                    this.Configurator.SetBoolValue(Parameters.Out2_VinOk, true);
                    this.Configurator.SetBoolValue(Parameters.Out2_VinOk3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.UoutOVP:
                    this.Configurator.SetBoolValue(Parameters.Out2_Ovp, true);
                    this.Configurator.SetBoolValue(Parameters.Out2_Ovp3, SelectedOR);
                    break;

                case SignalisationViewModel.OutSelValue.AC3:
                    if (this.Signalisation.Is3AC_OK_Possible == true)
                    {
                        this.Configurator.SetBoolValue(Parameters.Out2_AC3, true);
                        this.Configurator.SetBoolValue(Parameters.Out2_AC33, SelectedOR);
                    }

                    break;
            }

            // Invert
            if (this.Signalisation.SelectedOut1Invert == SignalisationViewModel.OutInvertValue.LOW)
            {
                // LOW writes Total as true and HIGH writes it as false, for each of the three
                // outputs.
                this.Configurator.SetBoolValue(Parameters.Out0_Total, true);
            }
            else
            {
                this.Configurator.SetBoolValue(Parameters.Out0_Total, false);
            }

            if (this.Signalisation.SelectedOut2Invert == SignalisationViewModel.OutInvertValue.LOW)
            {
                this.Configurator.SetBoolValue(Parameters.Out1_Total, true);
            }
            else
            {
                this.Configurator.SetBoolValue(Parameters.Out1_Total, false);
            }

            if (this.Signalisation.SelectedOut3Invert == SignalisationViewModel.OutInvertValue.LOW)
            {
                this.Configurator.SetBoolValue(Parameters.Out2_Total, true);
            }
            else
            {
                this.Configurator.SetBoolValue(Parameters.Out2_Total, false);
            }
        }

        /// <summary>
        /// Calculates the gain from given start and end values
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <param name="StartValue">Start Value</param>
        /// <param name="EndValue">End Value</param>
        /// <returns>Gain</returns>
        private double GetAnalogGain(int Mode, double StartValue, double EndValue)
        {
            // gain = 16 / ((end − start) × factor), so the configured span covers 16 units after
            // scaling by the mode factor. Modes other than 0, 1 and 2 give 0, which is what
            // ResetDataKMAT writes for a digital second output (mode −1).
            const double FactorUoutOPara = 0.002929688;
            const double FactorIout = 0.009765625;
            const double FactorPoutP = 0.00012207;

            double AnalogGain = 0f;

            if (Mode == 0)
                AnalogGain = (1 / FactorUoutOPara) * (16.0 / (EndValue - StartValue));
            if(Mode == 1)
                AnalogGain = (1 / FactorIout) * (16.0 / (EndValue - StartValue));
            if(Mode == 2)
                AnalogGain = (1 / FactorPoutP) * (16.0 / (EndValue - StartValue));

            return AnalogGain;
        }

        /// <summary>
        /// Calculates the offset from given End values and Gain
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <param name="AnalogGain">Gain</param>
        /// <param name="EndValue">End value</param>
        /// <returns>Offset</returns>
        private double GetAnalogOffset(int Mode, double AnalogGain, double EndValue)
        {
            // Chosen so that the end value maps to 20: offset + gain × factor × end = 20. With
            // gain 81.92, mode 1 and end 20, the offset is 4. Unknown modes give 0.
            const double FactorUoutOPara = 0.002929688;
            const double FactorIout = 0.009765625;
            const double FactorPoutP = 0.00012207;

           double AnalogOffset = 0f;

            if (Mode == 0)
                AnalogOffset = 20.0 - AnalogGain * FactorUoutOPara * EndValue;
            if (Mode == 1)
                AnalogOffset = 20.0 - AnalogGain * FactorIout * EndValue;
            if (Mode == 2)
                AnalogOffset = 20.0 - AnalogGain * FactorPoutP * EndValue;

            return AnalogOffset;
        }

        /// <summary>
        /// Get the minimal Start Value
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <returns>Minimal value</returns>
        public int GetMinAnalogStartValue(int Mode)
        {
            // Mode is ignored; the minimum is always 0.
            return 0;
        }

        /// <summary>
        /// Get the maximal End Value
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <returns>Maximal value</returns>
        public int GetMaxAnalogEndValue(int Mode)
        {
            // Upper limits come from tables keyed by nominal voltage (mode 0), current (mode 1) or
            // their product (mode 2). Unlisted combinations and other modes return 0. For example,
            // mode 2 with nominal 24 and current 20 gives power 480 and a limit of 720.
            int EndVal = 0;
            int Current = this.Configurator.GetIntValue(Parameters.OutputCurrent);
            int NomVoltage = this.GetNomVoltage();
            int Power = Current * NomVoltage;

            if (Mode == 0)
            {
                switch (NomVoltage)
                {
                    case 12:
                        EndVal = 18;
                        break;
                    case 24:
                        EndVal = 32;
                        break;
                    case 48:
                        EndVal = 60;
                        break;
                    case 110:
                        EndVal = 150;
                        break;
                }
            }

            if (Mode == 1)
            {
                switch (Current)
                {
                    case 5:
                        EndVal = 10;
                        break;
                    case 10:
                        EndVal = (NomVoltage == 48) ? 15 : 20;
                        break;
                    case 15:
                        EndVal = 20;
                        break;
                    case 20:
                        EndVal = (NomVoltage == 24) ? 30 : 40;
                        break;
                    case 40:
                        EndVal = (NomVoltage == 24) ? 60 : 80;
                        break;
                    case 60:
                        EndVal = 120;
                        break;
                }
            }

            if (Mode == 2)
            {
                switch (Power)
                {
                    case 120:
                        EndVal = 240;
                        break;
                    case 180:
                        EndVal = 240;
                        break;
                    case 240:
                        EndVal = 480;
                        break;
                    case 480:
                        EndVal = (NomVoltage == 24 || NomVoltage == 48) ? 720 : 960;
                        break;
                    case 960:
                        EndVal = (NomVoltage == 24) ? 1440 : 1920;
                        break;
                    case 1440:
                        EndVal = 2880;
                        break;
                }
            }

            return EndVal;
        }

        /// <summary>
        /// Get the default Start Value
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <returns>Default value</returns>
        public int GetDefaultAnalogStartValue(int Mode)
        {
            return 0;
        }

        /// <summary>
        /// GetDefaultAnalogEndValue
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <returns>Default value</returns>
        public int GetDefaultAnalogEndValue(int Mode)
        {
            // Voltage mode uses its own table. For modes 1 and 2 the default equals the current or
            // power itself, so power 480 gives 480. Unlisted values and mode −1 return 0.
            int EndVal = 0;
            int Current = this.Configurator.GetIntValue(Parameters.OutputCurrent);
            int NomVoltage = this.GetNomVoltage();
            int Power = Current * NomVoltage;

            if (Mode == 0)
            {
                switch (NomVoltage)
                {
                    case 12:
                        EndVal = 15;
                        break;
                    case 24:
                        EndVal = 30;
                        break;
                    case 48:
                        EndVal = 60;
                        break;
                    case 110:
                        EndVal = 135;
                        break;
                }
            }

            if (Mode == 1)
            {
                switch (Current)
                {
                    case 5:
                        EndVal = 5;
                        break;
                    case 10:
                        EndVal = 10;
                        break;
                    case 15:
                        EndVal = 15;
                        break;
                    case 20:
                        EndVal = 20;
                        break;
                    case 40:
                        EndVal = 40;
                        break;
                    case 60:
                        EndVal = 60;
                        break;
                }
            }

            if (Mode == 2)
            {
                switch (Power)
                {
                    case 120:
                        EndVal = 120;
                        break;
                    case 180:
                        EndVal = 180;
                        break;
                    case 240:
                        EndVal = 240;
                        break;
                    case 480:
                        EndVal = 480;
                        break;
                    case 960:
                        EndVal = 960;
                        break;
                    case 1440:
                        EndVal = 1440;
                        break;
                }
            }

            return EndVal;
        }

        /// <summary>
        /// Calculates the start value from a given Gain, End Value and Mode
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <param name="AnalogGain">Gain</param>
        /// <param name="EndValue">End Value</param>
        /// <returns>StartValue</returns>
        private double GetAnalogStartValue(int Mode, double AnalogGain, double EndValue)
        {
            // Inverse of GetAnalogGain: start = end − 16 / gain / factor, rounded to a whole
            // number. Modes outside 0–2 return 0.
            const double FactorUoutOPara = 0.002929688;
            const double FactorIout = 0.009765625;
            const double FactorPoutP = 0.00012207;

            double StartValue = 0f;
        
            if (Mode == 0)
                StartValue = Math.Round(EndValue - (16.0 / AnalogGain / FactorUoutOPara));
            if (Mode == 1)
                StartValue = Math.Round(EndValue - (16.0 / AnalogGain / FactorIout));
            if (Mode == 2)  
                StartValue = Math.Round(EndValue - (16.0 / AnalogGain / FactorPoutP));

            return StartValue;
        }   

        /// <summary>
        /// Calculates the End Value from a given Gain, Offset and Mode
        /// </summary>
        /// <param name="Mode">Mode of Output</param>
        /// <param name="AnalogOffset">Offset</param>
        /// <param name="AnalogGain">Gain</param>
        /// <returns>End Value</returns>
        private double GetAnalogEndValue(int Mode, double AnalogOffset, double AnalogGain)
        {
            // Inverse of GetAnalogOffset: end = (20 − offset) / gain / factor, rounded. A gain and
            // offset of both 0, as ResetDataKMAT writes for digital outputs, give 0 without
            // dividing.
            const double FactorUoutOPara = 0.002929688;
            const double FactorIout = 0.009765625;
            const double FactorPoutP = 0.00012207;

            double EndValue = 0f;

            if (AnalogGain == 0 && AnalogOffset == 0)
                EndValue = 0;
            else
            {
                if (Mode == 0)
                    EndValue = Math.Round((20.0 - AnalogOffset) / AnalogGain / FactorUoutOPara);
                if (Mode == 1)
                    EndValue = Math.Round((20.0 - AnalogOffset) / AnalogGain / FactorIout);
                if (Mode == 2)
                    EndValue = Math.Round((20.0 - AnalogOffset) / AnalogGain / FactorPoutP);
            }

            return EndValue;
        }

        /// <summary>
        /// Gets the nominal voltage
        /// </summary>
        /// <returns>Nominal Voltage</returns>
        private int GetNomVoltage()
        {
            // Maps codes 1, 2, 4 and 7 to 12, 24, 48 and 110. Any other code gives 0, which zeroes
            // every power computed from it. GetVoltage performs the reverse mapping.
            int voltageID = this.Configurator.GetIntValue(Parameters.OutputVoltage);
            int NomVoltage = 0;

            switch (voltageID)
            {
                case 1:
                    NomVoltage = 12;
                    break;

                case 2:
                    NomVoltage = 24;
                    break;

                case 4:
                    NomVoltage = 48;
                    break;

                case 7:
                    NomVoltage = 110;
                    break;
            }

            return NomVoltage;
        }

        /// <summary>
        /// Defines which parameters are transferred when writing to
        /// the EEPROM
        /// </summary>
        public void EvalControlInputView()
        {
            double dValue = 0f;
            double dValueOff = 0f;

            // RemoteEnable is always written as true, whatever the page shows.
            this.Configurator.SetBoolValue(Parameters.RemoteEnable, true);

            // Delay texts must be numeric in the current culture; they are stored as doubles
            // without rounding.
            dValue = Convert.ToDouble(this.ControlInput.DelayON);
            dValueOff = Convert.ToDouble(this.ControlInput.DelayOFF);
            this.Configurator.SetDoubleValue(Parameters.SwitchOnDelay, dValue);
            this.Configurator.SetDoubleValue(Parameters.SwitchOffDelay, dValueOff);

            // If both flags are true the second write wins and 1 is stored; if neither is true,
            // RemoteEdge is left unchanged.
            if (this.ControlInput.OnPSUGNDOn == true)
            {
                this.Configurator.SetIntValue(Parameters.RemoteEdge, 0); // permanently on if contact is closed
            }

            if (this.ControlInput.OnPSUGNDOff == true)
            {
                this.Configurator.SetIntValue(Parameters.RemoteEdge, 1); // permanently off if contact is closed
            }
        }

        /// <summary>
        /// Formats a string with three digits from a given int value
        /// for Voltage drop
        /// </summary>
        /// <param name="value">Input value</param>
        /// <returns>Formated string</returns>
        private string Form3Digits(int value)
        {
            // Positive values are divided by 1000 and shown with three decimals, so 1234 gives
            // "1.234". Zero and negative values give "0.000".
            double fval = 0f;

            if (value > 0)
            {
                fval = value;
                fval = fval / 1000;
            }

            return string.Format("{0:F3}", fval);
        }

        /// <summary>
        /// Defines the part number for each variant of device
        /// </summary>
        /// <param name="variants">The variant what is currently in use</param>
        /// <param name="inputVoltage">Device's input voltage</param>
        /// <param name="outputCurrent">Device's output current</param>
        /// <param name="outputVoltage">Device's output voltage</param>
        /// <returns>Part number for the current device</returns>
        private string GetPartNumber(int variants, int inputVoltage, int outputCurrent, int outputVoltage)
        {
            // Looks up the part number from the input type (0 single-phase, 1 three-phase), the
            // current and the voltage code. Any combination not listed returns an empty string.
            // For single-phase current 20 the variant decides, and the voltage code is not
            // consulted.
            string pnum = string.Empty;

            // for input voltages 1AC
            if (inputVoltage == 0)
            {
                switch (outputCurrent)
                {
                    // for 5A
                    case 5:
                        switch (outputVoltage)
                        {
                            // for 24VDC
                            case 2:
                                pnum = "2904600";
                                break;

                            // for 48V
                            case 4:
                                pnum = "2904610";
                                break;
                        }

                        break;

                    // for 10A
                    case 10:
                        switch (outputVoltage)
                        {
                            // for 24VDC
                            case 2:
                                pnum = "2904601";
                                break;

                            // for 48VDC
                            case 4:
                                pnum = "2904611";
                                break;
                        }

                        break;
                    
                    // for 15A
                    case 15:
                        switch (outputVoltage)
                        {
                            // for 12VDC
                            case 1:
                                pnum = "2904608";
                                break;
                        }

                        break;
                    
                    // for 20A
                    case 20:
                        switch (variants)
                        {
                            // for variant 1
                            case 1:
                                pnum = "2904617";
                                break;
                            
                            // for other variants
                            default:
                                pnum = "2904602";
                                break;
                        }

                        break;

                    // for 40A
                    case 40:
                        switch (outputVoltage)
                        {
                            // for 24VDC
                            case 2:
                                pnum = "2904603";
                                break;
                        }


                        break;
                }
            }

            // for 3AC
            if (inputVoltage == 1)
            {
                switch (outputCurrent)
                {
                    // for 5A
                    case 5:
                        switch (outputVoltage)
                        {
                            // for 24V
                            case 2:
                                pnum = "2904620";
                                break;
                        }

                        break;
                    
                    // for 10A
                    case 10:
                        switch (outputVoltage)
                        {
                            // for 24VDC
                            case 2:
                                pnum = "2904621";
                                break;
                        }
                
                        break;

                    // for 20A
                    case 20:
                        switch (outputVoltage)
                        {
                            // for 24VDC
                            case 2:
                                pnum = "2904622";
                                break;
                        }

                        break;
                    
                    // for 40A
                    case 40:
                        switch (outputVoltage)
                        {
                            // for 24VDC
                            case 2:
                                pnum = "2904623";
                                break;
                        }

                        break;
                }
            }

            return pnum;
        }

        /// <summary>
        /// A new six-entry key array is built on every access. getPassword and setPassword combine
        /// each password position with the entry at the same index by XOR.
        /// </summary>
        private char[] PasswordKey
        {
            get {
                return new char[] { Convert.ToChar(0x00), Convert.ToChar(0x00), Convert.ToChar(0x00), Convert.ToChar(0x00), Convert.ToChar(0x00), Convert.ToChar(0x00) };
            }
        }

        /// <summary>
        /// Each of the six password parameters is XORed with its key entry and converted to a
        /// character. The characters are joined without a separator, so padding spaces written by
        /// setPassword come back as part of the string.
        /// </summary>
        private string getPassword()
        {
            char[] tempPW = new char[6];

            tempPW[0] = Convert.ToChar(this.Configurator.GetIntValue(Parameters.LockPW_1) ^ this.PasswordKey[0]);
            tempPW[1] = Convert.ToChar(this.Configurator.GetIntValue(Parameters.LockPW_2) ^ this.PasswordKey[1]);
            tempPW[2] = Convert.ToChar(this.Configurator.GetIntValue(Parameters.LockPW_3) ^ this.PasswordKey[2]);
            tempPW[3] = Convert.ToChar(this.Configurator.GetIntValue(Parameters.LockPW_4) ^ this.PasswordKey[3]);
            tempPW[4] = Convert.ToChar(this.Configurator.GetIntValue(Parameters.LockPW_5) ^ this.PasswordKey[4]);
            tempPW[5] = Convert.ToChar(this.Configurator.GetIntValue(Parameters.LockPW_6) ^ this.PasswordKey[5]);

            return string.Join("", tempPW);
        }

        /// <summary>
        /// Passwords shorter than six characters are padded with spaces, and only the first six
        /// characters of a longer one are stored. Null or empty input writes nothing.
        /// </summary>
        private void setPassword(string Password)
        {
            if (!string.IsNullOrEmpty(Password))
            {
                if (Password.Length < 6)
                {
                    Password = Password.PadRight(6, ' ');
                }

                char[] tempPW = Password.ToCharArray();

                // Access code 1 is written together with the password bytes.
                this.Configurator.SetIntValue(Parameters.Lock_Access, 1);
                this.Configurator.SetIntValue(Parameters.LockPW_1, Convert.ToInt32(tempPW[0]) ^ this.PasswordKey[0]);
                this.Configurator.SetIntValue(Parameters.LockPW_2, Convert.ToInt32(tempPW[1]) ^ this.PasswordKey[1]);
                this.Configurator.SetIntValue(Parameters.LockPW_3, Convert.ToInt32(tempPW[2]) ^ this.PasswordKey[2]);
                this.Configurator.SetIntValue(Parameters.LockPW_4, Convert.ToInt32(tempPW[3]) ^ this.PasswordKey[3]);
                this.Configurator.SetIntValue(Parameters.LockPW_5, Convert.ToInt32(tempPW[4]) ^ this.PasswordKey[4]);
                this.Configurator.SetIntValue(Parameters.LockPW_6, Convert.ToInt32(tempPW[5]) ^ this.PasswordKey[5]);
            }
        }

        /// <summary>
        /// Writes access code 0 and zeroes all six password parameters. These are the same values
        /// EvalDeviceDataView writes when protection is off and the access code is neither 1 nor 2.
        /// </summary>
        public void clearPassword()
        {
            this.Configurator.SetIntValue(Parameters.Lock_Access, 0);
            this.Configurator.SetIntValue(Parameters.LockPW_1, 0);
            this.Configurator.SetIntValue(Parameters.LockPW_2, 0);
            this.Configurator.SetIntValue(Parameters.LockPW_3, 0);
            this.Configurator.SetIntValue(Parameters.LockPW_4, 0);
            this.Configurator.SetIntValue(Parameters.LockPW_5, 0);
            this.Configurator.SetIntValue(Parameters.LockPW_6, 0);
        }

        /// <summary>
        /// Defines a string that identifies the specific product
        /// </summary>
        /// <param name="family">Family of a device</param>
        /// <param name="variants">Variants of a device</param>
        /// <param name="outputCurrent">Information about output current</param>
        /// <param name="outputVoltage">Information about output voltage</param>
        /// <param name="inputVoltage">Information about input voltage</param>
        /// <returns>string product type</returns>
        private string GetPsuType(int family, int variants, int outputCurrent, int outputVoltage, int inputVoltage)
        {
            // Builds the name from the prefix constant, an input segment, a voltage segment, the
            // current and, for variant 1, "/+". Input 0, voltage 2, current 20 and variant 1 give
            // the prefix followed by "1AC/24DC/20/+". Unknown codes add no segment, and family is
            // not used.
            StringBuilder psuType = new StringBuilder(Quint4PowerSupply);

            switch (inputVoltage)
            {
                case 15:
                    psuType.Append("SPECIAL VARIANT/");
                    break;

                case 1:
                    psuType.Append("3AC/");
                    break;

                case 0:
                    psuType.Append("1AC/");
                    break;

                case 3:
                    psuType.Append("DC-HIGH/");
                    break;

                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    psuType.Append("WIDE RANGE/");
                    break;

                case 2:
                    psuType.Append("DC-LOW/");
                    break;
            }

            switch (outputVoltage)
            {
                case 1:
                    psuType.Append("12DC/");
                    break;

                case 2:
                    psuType.Append("24DC/");
                    break;

                case 4:
                    psuType.Append("48DC/");
                    break;

                case 7:
                    psuType.Append("110DC/");
                    break;

                case 15:
                    psuType.Append("SPECIAL VARIANT/");
                    break;
            }

            psuType.Append(outputCurrent);

            if (variants == 1)
            {
                psuType.Append("/+");
            }

            return psuType.ToString();
        }

        /// <summary>
        /// Reverse of GetNomVoltage: 24 gives code 2, and unlisted values give 0.
        /// </summary>
        internal static int GetVoltage(int NomVoltage)
        {
            int voltageID = 0;

            switch (NomVoltage)
            {
                case 12:
                    voltageID = 1;
                    break;

                case 24:
                    voltageID = 2;
                    break;

                case 48:
                    voltageID = 4;
                    break;

                case 110:
                    voltageID = 7;
                    break;
            }

            return voltageID;
        }

        public List<Article.Info> Infos
        {
            get { return this.infos; }
            set { this.SetProperty(ref this.infos, value); }
        }

        /// <summary>
        /// Replaces Infos with a fresh table on every call. FindBy_KmatArticleNr searches this
        /// table, so InitInfos must run first, as ResetDataKMAT ensures.
        /// </summary>
        public void InitInfos()
        {
            var infoList = new List<Article.Info>();

            // Two of these entries share the same AC, voltage and current and differ only in their
            // numbers.
            infoList.Add(new Article.Info () { ArticleNum = "2904608", MaterialNum = "2908937", AC = 1, Voltage = 12, Current = 15 });
            infoList.Add(new Article.Info () { ArticleNum = "2904600", MaterialNum = "2907866", AC = 1, Voltage = 24, Current = 5 });
            infoList.Add(new Article.Info () { ArticleNum = "2904601", MaterialNum = "2907867", AC = 1, Voltage = 24, Current = 10 });
            infoList.Add(new Article.Info () { ArticleNum = "2904602", MaterialNum = "2907869", AC = 1, Voltage = 24, Current = 20 });
            infoList.Add(new Article.Info () { ArticleNum = "2904617", MaterialNum = "2908940", AC = 1, Voltage = 24, Current = 20 });
            infoList.Add(new Article.Info () { ArticleNum = "2904610", MaterialNum = "2908938", AC = 1, Voltage = 48, Current = 5 });
            infoList.Add(new Article.Info () { ArticleNum = "2904611", MaterialNum = "2908939", AC = 1, Voltage = 48, Current = 10 });
            infoList.Add(new Article.Info () { ArticleNum = "2904620", MaterialNum = "2907870", AC = 3, Voltage = 24, Current = 5 });
            infoList.Add(new Article.Info () { ArticleNum = "2904621", MaterialNum = "2907872", AC = 3, Voltage = 24, Current = 10 });
            infoList.Add(new Article.Info () { ArticleNum = "2904622", MaterialNum = "2907873", AC = 3, Voltage = 24, Current = 20 });

            this.Infos = infoList;
        }

        /// <summary>
        /// Returns true when FindBy_KmatArticleNr finds an entry; otherwise info is null.
        /// </summary>
        public bool IsKmatArticleNr(string s, out Article.Info info)
        {
            info = this.FindBy_KmatArticleNr(s);
            return info != null;
        }

        /// <summary>
        /// Matches on MaterialNum, not ArticleNum. The first match wins, and Infos must already be
        /// filled.
        /// </summary>
        public Article.Info FindBy_KmatArticleNr(string s)
        {
            return this.Infos.Find(i => i.MaterialNum == s);
        }

        public void ResetDataKMAT(string OrderNo, string Parameter)
        {
            Article.Info info = null;
            Article.Info _info = null;

            // Rebuilds the table, looks up OrderNo, and builds an Article from the match (null
            // when none is found) and the parameter string. Every value written below comes from
            // that Article.
            this.InitInfos();
            if (this.IsKmatArticleNr(OrderNo, out _info))
            {
                info = _info;
            }

            Article article = new Article(info, Parameter);

            // The voltage is converted to a code through GetVoltage; the current is stored as is.
            this.Configurator.SetIntValue(Parameters.OutputVoltage, GetVoltage(article.Voltage));
            this.Configurator.SetIntValue(Parameters.OutputCurrent, article.Current);

            // V_OUT × 1000, rounded, so 24.0 gives 24000 for both nominal parameters.
            int valueInt = (int)Math.Round(article.V_OUT * 1000);
            this.Configurator.SetIntValue(Parameters.VoutNomSetNfc, valueInt);
            this.Configurator.SetIntValue(Parameters.VoutNom, valueInt);

            // Voltage Drop
            if (article.P_USE == true)
            {
                //exception - for 1/15A models with -250mV!
                if (article.Voltage == 12 && article.Current == 15)
                    this.Configurator.SetIntValue(Parameters.VoutDrop, -250);
                else
                    this.Configurator.SetIntValue(Parameters.VoutDrop, -501);
            }
            else
            {
                if (article.Voltage == 12 && article.Current == 15) //exception - for 1/15A models with -50mV!
                    this.Configurator.SetIntValue(Parameters.VoutDrop, -50);
                else
                    this.Configurator.SetIntValue(Parameters.VoutDrop, -99);
            }

            // Poti-Values
            if (article.SW_BLOCK == true)
            {
                // With SW_BLOCK, both poti values equal the nominal, which FillOutputVoltageView
                // reports as a locked front-panel switch.
                this.Configurator.SetDoubleValue(Parameters.VoPotiMinSet, article.V_OUT * 1000);
                this.Configurator.SetDoubleValue(Parameters.VoPotiMaxSet, article.V_OUT * 1000);
            }
            else
            {
                // Otherwise fixed per-voltage ranges are written, and unknown voltages go to
                // Article.WrongValue. The input type is set only in this branch: AC 1 gives code
                // 0, AC 3 gives code 1, and other AC values leave it unchanged.
                if (article.Voltage == 12)
                {
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMinSet, 11898);
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMaxSet, 15099);
                }
                else if (article.Voltage == 24)
                {
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMinSet, 23898);
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMaxSet, 29598);
                }
                else if (article.Voltage == 48)
                {
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMinSet, 47898);
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMaxSet, 56097);
                }
                else if (article.Voltage == 110)
                {
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMinSet, 109898);
                    this.Configurator.SetDoubleValue(Parameters.VoPotiMaxSet, 135099);
                }
                else
                {
                    Article.WrongValue(nameof(article.Voltage), article.Voltage.ToString());
                }

                if (article.AC == 1)
                {
                    this.Configurator.SetIntValue(Parameters.InputVoltage, 0);
                }
                else if (article.AC == 3)
                {
                    this.Configurator.SetIntValue(Parameters.InputVoltage, 1);
                }
            }

            // Remote Signal
            string REM_CONR = "";
            // The two-character code drives two flags: the first character sets RemoteEdge and the
            // second sets RemoteEnable, so "01" gives edge false and enable true.
            switch (article.REM_CON)
            {
                case Article.RemCon.D: REM_CONR = "00"; break;
                case Article.RemCon.O: REM_CONR = "11"; break;
                case Article.RemCon.C: REM_CONR = "01"; break;
                default: break;
            }
            
            this.Configurator.SetBoolValue(Parameters.RemoteEdge, REM_CONR[0] == '1');
            this.Configurator.SetBoolValue(Parameters.RemoteEnable, REM_CONR[1] == '1');

            bool out0_Total = false;
            bool out0_CombiEnable = false;
            bool out1PoutIoutUser = false;
            bool out0_Vout = false;
            bool out0_Pout = false;
            bool out0_RunTime = false;
            bool out0_VinOk = false;
            bool out0_Ovp = false;
            bool out0_Temp = false;
            bool out0_AC3 = false;

            // Each code sets one primary flag. Codes ending in L also set Total and CombiEnable,
            // except for the overvoltage pair, where OH sets them and OL does not.
            switch (article.SOUT1)
            {
                case Article.SOut1.UH:
                    out0_Vout = true;
                    break;
                case Article.SOut1.UL:
                    out0_Total = true;
                    out0_CombiEnable = true;
                    out0_Vout = true;
                    break;
                case Article.SOut1.IH:
                    out1PoutIoutUser = true;
                    out0_Pout = true;
                    break;
                case Article.SOut1.IL:
                    out0_Total = true;
                    out0_CombiEnable = true;
                    out1PoutIoutUser = true;
                    out0_Pout = true;
                    break;
                case Article.SOut1.PH:
                    out0_Pout = true;
                    break;
                case Article.SOut1.PL:
                    out0_Total = true;
                    out0_CombiEnable = true;
                    out0_Pout = true;
                    break;
                case Article.SOut1.CH:
                    out0_RunTime = true;
                    break;
                case Article.SOut1.CL:
                    out0_Total = true;
                    out0_CombiEnable = true;
                    out0_RunTime = true;
                    break;
                case Article.SOut1.AC:
                    out0_VinOk = true;
                    break;
                case Article.SOut1.OL:
                    out0_Ovp = true;
                    break;
                case Article.SOut1.OH:
                    out0_CombiEnable = true;
                    out0_Total = true;
                    out0_Ovp = true;
                    break;
                case Article.SOut1.TH:
                    out0_Temp = true;
                    break;
                case Article.SOut1.TL:
                    out0_Total = true;
                    out0_CombiEnable = true;
                    out0_Temp = true;
                    break;
                case Article.SOut1.LH:
                    out0_AC3 = true;
                    break;
                case Article.SOut1.LL:
                    out0_Total = true;
                    out0_CombiEnable = true;
                    out0_AC3 = true;
                    break;
            }

            // Every flag is written, including the false ones, so conditions left from an earlier
            // configuration are cleared.
            this.Configurator.SetBoolValue(Parameters.Out0_Total, out0_Total);
            this.Configurator.SetBoolValue(Parameters.Out0_CombiEnable, out0_CombiEnable);
            this.Configurator.SetBoolValue(Parameters.Out1PoutIoutUser, out1PoutIoutUser);
            this.Configurator.SetBoolValue(Parameters.Out0_Vout, out0_Vout);
            this.Configurator.SetBoolValue(Parameters.Out0_Pout, out0_Pout);
            this.Configurator.SetBoolValue(Parameters.Out0_RunTime, out0_RunTime);
            this.Configurator.SetBoolValue(Parameters.Out0_VinOk, out0_VinOk);
            this.Configurator.SetBoolValue(Parameters.Out0_Ovp, out0_Ovp);
            this.Configurator.SetBoolValue(Parameters.Out0_Temp, out0_Temp);
            this.Configurator.SetBoolValue(Parameters.Out0_AC3, out0_AC3);

            // Thresholds are stored as percentages. Voltage uses 100 × TOUT1 / V_OUT, so 21.6 at
            // 24 gives 90. Power uses 100 × TOUT1 / Pnenn. Current uses 100 × TOUT1 × V_OUT /
            // Pnenn, so 18 at 24 with 480 gives 90.
            if (out0_Vout)
            {
                int val = (int)Math.Round(100 * article.TOUT1 / article.V_OUT);
                this.Configurator.SetIntValue(Parameters.Out0_LimitVout, val);
            }
            if (out0_Pout)
            {
                if (out1PoutIoutUser == false)
                {
                    int val = (int)Math.Round(100 * article.TOUT1 / article.Pnenn);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitPout, val);
                }
                else
                {
                    int val = (int)Math.Round(100 * article.TOUT1 * article.V_OUT / article.Pnenn);
                    this.Configurator.SetIntValue(Parameters.Out0_LimitPout, val);
                }
            }
            if (out0_RunTime)
            {
                // Runtime is TOUT1 × 10 × 24, so 2 gives 480, which FillSignalisationView shows as
                // "48.0".
                int val = (int)Math.Round(article.TOUT1 * 10 * 24);
                this.Configurator.SetIntValue(Parameters.Out0_LimitTotRuntime, val);
            }

            // −1 marks a digital second output; the analog codes change it to routing 0, 1 or 2.
            int out2Control = -1;
            var out1_Total = false;
            var out1_CombiEnable = false;
            var out2_Control = false;
            var out2PoutIoutUser = false;
            var out1_Vout = false;
            var out1_Pout = false;
            var out1_RunTime = false;
            var out1_VinOk = false;
            var out1_Ovp = false;
            var out1_Temp = false;
            var out1_AC3 = false;

            switch (article.SOUT2)
            {
                case Article.SOut2.UH:
                    out2_Control = true;
                    out1_Vout = true;
                    break;
                case Article.SOut2.UL:
                    out1_Total = true;
                    out1_CombiEnable = true;
                    out2_Control = true;
                    out1_Vout = true;
                    break;
                case Article.SOut2.IH:
                    out2_Control = true;
                    out2PoutIoutUser = true;
                    out1_Pout = true;
                    break;
                case Article.SOut2.IL:
                    out1_Total = true;
                    out1_CombiEnable = true;
                    out2_Control = true;
                    out2PoutIoutUser = true;
                    out1_Pout = true;
                    break;
                case Article.SOut2.PH:
                    out2_Control = true;
                    out1_Pout = true;
                    break;
                case Article.SOut2.PL:
                    out1_Total = true;
                    out1_CombiEnable = true;
                    out2_Control = true;
                    out1_Pout = true;
                    break;
                case Article.SOut2.CH:
                    out2_Control = true;
                    out1_RunTime = true;
                    break;
                case Article.SOut2.CL:
                    out1_Total = true;
                    out1_CombiEnable = true;
                    out2_Control = true;
                    out1_RunTime = true;
                    break;
                case Article.SOut2.AC:
                    out2_Control = true;
                    out1_VinOk = true;
                    break;
                case Article.SOut2.OL:
                    out2_Control = true;
                    out1_Ovp = true;
                    break;
                case Article.SOut2.OH:
                    out1_CombiEnable = true;
                    out1_Total = true;
                    out2_Control = true;
                    out1_Ovp = true;
                    break;
                case Article.SOut2.TH:
                    out1_Temp = true;
                    out2_Control = true;
                    break;
                case Article.SOut2.TL:
                    out1_Total = true;
                    out1_CombiEnable = true;
                    out2_Control = true;
                    out1_Temp = true;
                    break;
                case Article.SOut2.LH:
                    out1_AC3 = true;
                    break;
                case Article.SOut2.LL:
                    out1_Total = true;
                    out1_CombiEnable = true;
                    out1_AC3 = true;
                    break;
                case Article.SOut2.IA:
                    out2Control = 1; // ANALOG_IOUT
                    break;
                case Article.SOut2.UA:
                    out2Control = 0; // ANALOG_UOUT
                    break;
                case Article.SOut2.PA:
                    out2Control = 2; // ANALOG_POUT
                    break;
            }

            // For a digital output, mode −1 makes all four helpers return 0, so gain and offset
            // are written as 0. For UA on a 24-nominal unit, start 0 and end 30 give gain = 341.33
            // × 16 / 30 ≈ 182.04, stored as 182, and offset = 20 − 182.04 × 0.002929688 × 30 ≈ 4.
            int AnalogStart = this.GetDefaultAnalogStartValue(out2Control);
            int AnalogEnd = this.GetDefaultAnalogEndValue(out2Control);
            double AnalogGain = this.GetAnalogGain(out2Control, AnalogStart, AnalogEnd);
            double AnalogOffset = this.GetAnalogOffset(out2Control, AnalogGain, AnalogEnd);
            int AnalogGainINT = Convert.ToInt32(Math.Round(AnalogGain));
            int AnalogOffsetINT = Convert.ToInt32(Math.Round(AnalogOffset));

            this.Configurator.SetIntValue(Parameters.AnalogOffset, AnalogOffsetINT);
            this.Configurator.SetIntValue(Parameters.AnalogGain, AnalogGainINT);

            this.Configurator.SetBoolValue(Parameters.Out1_Total, out1_Total);
            this.Configurator.SetBoolValue(Parameters.Out1_CombiEnable, out1_CombiEnable);
            // Control is first written here as a boolean, which LH, LL and the analog codes leave
            // false, and is then written again below as an integer.
            this.Configurator.SetBoolValue(Parameters.Control, out2_Control);
            this.Configurator.SetBoolValue(Parameters.Out2PoutIoutUser, out2PoutIoutUser);
            this.Configurator.SetBoolValue(Parameters.Out1_Vout, out1_Vout);
            this.Configurator.SetBoolValue(Parameters.Out1_Pout, out1_Pout);
            this.Configurator.SetBoolValue(Parameters.Out1_RunTime, out1_RunTime);
            this.Configurator.SetBoolValue(Parameters.Out1_VinOk, out1_VinOk);
            this.Configurator.SetBoolValue(Parameters.Out1_Ovp, out1_Ovp);
            this.Configurator.SetBoolValue(Parameters.Out1_Temp, out1_Temp);
            this.Configurator.SetBoolValue(Parameters.Out1_AC3, out1_AC3);

            // Analog codes store the routing and Control 0; every other code stores Control 1.
            if (out2Control != -1)
            {
                this.Configurator.SetIntValue(Parameters.Routing, out2Control);
                this.Configurator.SetIntValue(Parameters.Control, 0);
            }
            else
            {
                this.Configurator.SetIntValue(Parameters.Control, 1);
            }

            if (out1_Vout)
            {
                int val = (int)Math.Round(100 * article.TOUT2 / article.V_OUT);
                this.Configurator.SetIntValue(Parameters.Out1_LimitVout, val);
            }
            if (out1_Pout)
            {
                if (out2PoutIoutUser == false)
                {
                    int val = (int)Math.Round(100 * article.TOUT2 / article.Pnenn);
                    this.Configurator.SetIntValue(Parameters.Out1_LimitPout, val);
                }
                else
                {
                    int val = (int)Math.Round(100 * article.TOUT2 * article.V_OUT / article.Pnenn);
                    this.Configurator.SetIntValue(Parameters.Out1_LimitPout, val);
                }
            }
            if (out1_RunTime)
            {
                int val = (int)Math.Round(article.TOUT2 * 10 * 24);
                this.Configurator.SetIntValue(Parameters.Out1_LimitTotRuntime, val);
            }

            bool out2_Total = false;
            bool out2_CombiEnable = false;
            bool out3PoutIoutUser = false;
            bool out2_Vout = false;
            bool out2_Pout = false;
            bool out2_RunTime = false;
            bool out2_VinOk = false;
            bool out2_Ovp = false;
            bool out2_Temp = false;
            bool out2_AC3 = false;

            // The third output follows the same code table as the first.
            switch (article.SOUT1314)
            {
                case Article.SOut1314.UH: out2_Vout = true; break;
                case Article.SOut1314.UL: out2_Total = true; out2_CombiEnable = true; out2_Vout = true; break;
                case Article.SOut1314.IH: out3PoutIoutUser = true; out2_Pout = true; break;
                case Article.SOut1314.IL: out2_Total = true; out2_CombiEnable = true; out3PoutIoutUser = true; out2_Pout = true; break;
                case Article.SOut1314.PH: out2_Pout = true; break;
                case Article.SOut1314.PL: out2_Total = true; out2_CombiEnable = true; out2_Pout = true; break;
                case Article.SOut1314.CH: out2_RunTime = true; break;
                case Article.SOut1314.CL: out2_Total = true; out2_CombiEnable = true; out2_RunTime = true; break;
                case Article.SOut1314.AC: out2_VinOk = true; break;
                case Article.SOut1314.OL: out2_Ovp = true; break;
                case Article.SOut1314.OH: out2_CombiEnable = true; out2_Total = true; out2_Ovp = true; break;
                case Article.SOut1314.TH: out2_Temp = true; break;
                case Article.SOut1314.TL: out2_Total = true; out2_CombiEnable = true; out2_Temp = true; break;
                case Article.SOut1314.LH: out2_AC3 = true; break;
                case Article.SOut1314.LL: out2_Total = true; out2_CombiEnable = true; out2_AC3 = true; break;
            }

            this.Configurator.SetBoolValue(Parameters.Out2_Total, out2_Total);
            this.Configurator.SetBoolValue(Parameters.Out2_CombiEnable, out2_CombiEnable);
            this.Configurator.SetBoolValue(Parameters.Out3PoutIoutUser, out3PoutIoutUser);
            this.Configurator.SetBoolValue(Parameters.Out2_Vout, out2_Vout);
            this.Configurator.SetBoolValue(Parameters.Out2_Pout, out2_Pout);
            this.Configurator.SetBoolValue(Parameters.Out2_RunTime, out2_RunTime);
            this.Configurator.SetBoolValue(Parameters.Out2_VinOk, out2_VinOk);
            this.Configurator.SetBoolValue(Parameters.Out2_Ovp, out2_Ovp);
            this.Configurator.SetBoolValue(Parameters.Out2_Temp, out2_Temp);
            this.Configurator.SetBoolValue(Parameters.Out2_AC3, out2_AC3);

            if (out2_Vout)
            {
                int val = (int)Math.Round(100 * article.TOUT1314 / article.V_OUT);
                this.Configurator.SetIntValue(Parameters.Out2_LimitVout, val);
            }
            if (out2_Pout)
            {
                if (out3PoutIoutUser == false)
                {
                    int val = (int)Math.Round(100 * article.TOUT1314 / article.Pnenn);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitPout, val);
                }
                else
                {
                    int val = (int)Math.Round(100 * article.TOUT1314 * article.V_OUT / article.Pnenn);
                    this.Configurator.SetIntValue(Parameters.Out2_LimitPout, val);
                }
            }
            if (out2_RunTime)
            {
                int val = (int)Math.Round(article.TOUT1314 * 10 * 24);
                this.Configurator.SetIntValue(Parameters.Out2_LimitTotRuntime, val);
            }

            // The mode is OUT_CHAR cast to int. FillCharacteristicsView recognizes 1, 2 and 4.
            this.Configurator.SetIntValue(Parameters.Mode, (int)article.OUT_CHAR);
            this.Configurator.SetBoolValue(Parameters.PowerBoost, article.S_BOOST);
            this.Configurator.SetBoolValue(Parameters.ExtraBoost, article.D_BOOST);
            this.Configurator.SetBoolValue(Parameters.Sfb, article.SFB);

            if (article.OUT_CHAR == Article.OutChar.F)
            {
                // Fuse factor as a percentage: FM_CURR 20 at V_OUT 24 with Pnenn 480 gives 100.
                this.Configurator.SetIntValue(Parameters.FuseTriggerFactor, (int)Math.Round(100 * article.FM_CURR * article.V_OUT / article.Pnenn));
                // The time is written only when FM_TIME text is present in the article's conf,
                // converted from seconds to thousandths.
                if (article.OUT_CHAR == Article.OutChar.F && !string.IsNullOrEmpty(article.conf.FM_TIME))
                {
                    int val = Convert.ToInt32(article.FM_TIME * 1000); //Convert to ms
                    this.Configurator.SetIntValue(Parameters.TFuseMax, val);
                }
            }
            else
            {
                // Outside fuse mode, both the trigger factor and the fuse time are fixed at 100.
                this.Configurator.SetIntValue(Parameters.FuseTriggerFactor, (int)(100));
                int val = Convert.ToInt32(100);
                this.Configurator.SetIntValue(Parameters.TFuseMax, val);
            }
        }
    }
}
