/*
 * Runs the main window of a desktop tool that reads, edits and writes power-supply settings over
 * an NFC reader, and loads or saves them as profile files. Init builds the chain in order: NFC
 * link, device model, main view model; the click handlers then drive that view model and set its
 * flags for the bound view. Read, write, factory-set and the per-part-number "new" handlers all
 * end by copying model values into the view model. Reads and writes block the UI thread, so
 * DoEvents is called between steps to let status text repaint, and two one-shot timers re-enable
 * the Read and Write buttons after the operation.
 */
using Quint4Configurator.Model;
using Quint4Configurator.Properties;
using Quint4Configurator.Services;
using Quint4Configurator.Tools;
using Quint4Configurator.View;
using Quint4Configurator.ViewModel;
using Quint4ConfiguratorPcl.ViewModel;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace Quint4Configurator
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Device model shared by the view model, the profile load/save helpers and btnRead_Click,
        /// which clears its KMAT order string before each read.
        /// </summary>
        public Model.PowerSupplyConfigurator config;
        public NFCDesktop.NFCCommunication nfc;
        /// <summary>
        /// Helper for profile files and log files; Init hands it the view model, so its view model
        /// is only set once Init has run.
        /// </summary>
        public Util Util = new Util();
        /// <summary>
        /// Loads a part number's default configuration into the configurator; used by the factory
        /// set and by every "new device" menu handler.
        /// </summary>
        private ConfigurationManager configurationManager = new ConfigurationManager(new FileHelper(null));
        public ViewModel.MainViewModel viewModel;
        /// <summary>
        /// Fires once about 200 ms after a write to turn Read and Write back on; its handler
        /// disables it again, so it acts as a one-shot.
        /// </summary>
        private System.Timers.Timer WriteTimer = new System.Timers.Timer(200);
        /// <summary>
        /// One-shot timer used the same way as WriteTimer, but after a read that was not started
        /// from the start page.
        /// </summary>
        private System.Timers.Timer ReadTimer = new System.Timers.Timer(200);

        /// <summary>
        /// Only the UI culture is set here; InitializeComponent runs in Init, so Init must be
        /// called before the window is used.
        /// </summary>
        public MainWindow()
        {
            //Make Current Culture !
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default["CurrentLanguage"].ToString());
        }

        /// <summary>
        /// Builds the window in order: data folder and proxy, XAML, NFC and model, view model,
        /// saved settings, product info, bindings, event wiring. Later steps use objects from
        /// earlier ones, such as viewModel in the settings handler.
        /// </summary>
        public void Init()
        {
            string configDataPath = Quint4Configurator.Properties.Settings.Default["DataPath"].ToString();
            // Fallback data folder under the machine-wide application data folder; it is created
            // below if missing and used when the saved path is unusable.
            string defaultDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\QUINT POWER Software";

            // Later web requests go through the system proxy and sign in with the current Windows
            // user's credentials.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;

            if (!Directory.Exists(defaultDataPath))
            {
                Directory.CreateDirectory(defaultDataPath);
            }

            // Must run before the named controls (recDisabled, viewStartPage and so on) are
            // touched further down.
            InitializeComponent();

            //Model
            nfc = new NFCDesktop.NFCCommunication();
            // The NFC object is wrapped in the communication layer the model uses, so the model
            // never talks to the reader directly.
            config = new Model.PowerSupplyConfigurator(new PowerSupplyCommunication(nfc), null);

            //ViewModel
            viewModel = new ViewModel.MainViewModel(config);
            // Util gets the same view model instance, so log files it writes see the current
            // device data.
            Util.viewModel = viewModel;

            // An empty or deleted saved folder is replaced by the default one, and that choice is
            // saved at once so the next start skips this step.
            if (string.IsNullOrEmpty(configDataPath) || !Directory.Exists(configDataPath))
            {
                configDataPath = defaultDataPath;
                Quint4Configurator.Properties.Settings.Default["DataPath"] = configDataPath;
                Quint4Configurator.Properties.Settings.Default.Save();
            }

            viewModel.Language = Properties.Settings.Default["CurrentLanguage"].ToString();
            viewModel.DataPath = configDataPath;
            // The saved language code is looked up by position, and that index is cast to
            // LangSelValue, so the enum's order must match LanguageCodes. An unknown code gives -1
            // and leaves the selection unchanged.
            int savedLanguage = Array.IndexOf(SettingsViewModel.LanguageCodes, viewModel.Language);
            if (savedLanguage >= 0)
            {
                viewModel.Settings.SelectedLanguage = (SettingsViewModel.LangSelValue)savedLanguage;
            }

            // Leaving the settings screen keeps its language and data folder for the next start.
            viewModel.Settings.PropertyChanged += (s, e) =>
            {
                // Fires on every property change, but saves only when Visible switches to false,
                // which is when the settings screen closes.
                if (e.PropertyName == "Visible" && !viewModel.Settings.Visible)
                {
                    Properties.Settings.Default["CurrentLanguage"] = viewModel.Language;
                    Properties.Settings.Default["DataPath"] = viewModel.DataPath;
                    Properties.Settings.Default.Save();
                }
            };

            Version version = Assembly.GetEntryAssembly().GetName().Version;
            string build = string.Format("v{0}.{1}.{2}.{3}",
            version.Major, version.Minor, version.Build, version.Revision);
            string productname = Assembly.GetEntryAssembly().GetName().Name;
            viewModel.ProductName = productname;
            viewModel.ProductCopyright = "Copyright 2015 by Example Power GmbH";
            viewModel.ProductBuild = build;
            // Two-letter code of the language the operating system was installed with, which is
            // separate from the saved UI language.
            viewModel.SystemLanguage = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;

            //DataContext
            this.DataContext = viewModel;

            // Disable Rectangle Overlap
            recDisabled.Height = Main.Height;
            // The grey overlay is shorter by the menu height, so the menu stays usable while the
            // rest of the window is covered.
            recGreyed.Height = Main.Height - mnuMenu.Height;

            // The start page's Open and Read buttons reuse the menu and toolbar handlers, so both
            // entry points behave the same way.
            viewModel.DataSheetUrlChanged += ViewModel_DataSheetUrlChanged;
            viewStartPage.UserControlButtonOpenClicked += mnuLoad_Click;
            viewStartPage.UserControlButtonReadClicked += btnRead_Click;
        }

        /// <summary>
        /// Forwards a user-control button click to the profile open dialog.
        /// </summary>
        private void MyUserControl_UserControlButtonClick(object sender, RoutedEventArgs e)
        {
            mnuLoad_Click(sender, e);
        }

        /// <summary>
        /// Runs whenever the view model reports a new data-sheet URL; Process.Start opens it with
        /// the system's default handler.
        /// </summary>
        private void ViewModel_DataSheetUrlChanged(object sender, EventArgs e)
        {
            Process.Start(viewModel.DataSheetUrl);
        }

        #region "Handler"
        private void Rectangle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Saves the current model as a profile file tagged with the device part number; closing
        /// the dialog without a name saves nothing.
        /// </summary>
        private void mnuSaveAs_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "Profile files (*.psq4)|*.psq4|All files (*.*)|*.*";
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlg.ShowDialog();

            // FileName stays empty when the dialog is cancelled, so that case is skipped.
            if (dlg.FileName != "")
            {
                string partNo = viewModel.DeviceData.PartNumber;
                // WriteNfcData is set to true before the profile is stored, as before each write.
                viewModel.Configurator.SetBoolValue(Parameters.WriteNfcData, true);
                Util.SaveProfile(dlg.FileName, partNo, config);
            }
        }

        /// <summary>
        /// Resets the configuration to defaults, choosing the method from the device data read
        /// earlier. IsFactorySet is cleared first so that the two message branches leave it false;
        /// btnWrite_Click later uses it to pick the password text and to drop the password.
        /// </summary>
        private void mnuFactorySet_Click(object sender, RoutedEventArgs e)
        {
            viewModel.IsFactorySet = false;

            //If the customer specific device is detected, the factory set is not applicable
            if ((viewModel.DeviceData.KMAT_Enabled == true) && (viewModel.DeviceData.KMAT_NoParams == 2))
            {
                viewModel.FactorySet.Message = Properties.Resources.TXT_CustomerDevice;
                viewModel.FactorySet.Visible = true;
            }
            else if (!viewModel.IsDataRead)
            {
                viewModel.FactorySet.Message = Properties.Resources.TXT_ReadBeforeFactorySet;
                viewModel.FactorySet.Visible = true;
            }
            //If the KMAT device is detected, the factory set must be generated different
            else if ((viewModel.DeviceData.KMAT_Enabled == true) && (viewModel.DeviceData.KMAT_NoParams == 17))
            {
                //Start KMAT Factory Set
                viewModel.clearPassword();
                // The order string from the last read is kept on the factory-set view model before
                // the reset runs.
                viewModel.FactorySet.KMAT_Data = viewModel.DeviceData.KMAT_OrderString;
                viewModel.ResetDataKMAT(viewModel.KMAT_OrderNo, viewModel.KMAT_Parameter);
                viewModel.CopyFromModelToViewModel();

                viewModel.IsDataRead = true;
                viewModel.IsFactorySet = true;
            }
            else
            {
                //Start Standard Factory Set

                string partNo = viewModel.DeviceData.PartNumber;

                viewModel.clearPassword();

                // Loads the part number's default configuration into the configurator;
                // SetNewConfig then copies it into the view model and clears IsDataRead, which is
                // set again right after.
                configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);

                SetNewConfig();

                viewModel.IsDataRead = true;
                viewModel.IsFactorySet = true;
            }
        }

        /// <summary>
        /// Loads a profile file into the model, copies it into the view model and puts the UI into
        /// edit mode with both Read and Write shown.
        /// </summary>
        public void mnuLoad_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Profile files (*.psq4)|*.psq4|All files (*.*)|*.*";
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlg.ShowDialog();

            if (dlg.FileName != "")
            {
                // The profile goes into the model first; CopyFromModelToViewModel must follow, or
                // the screen would keep showing the old values.
                Util.LoadProfile(dlg.FileName, config);
                viewModel.CopyFromModelToViewModel();

                viewModel.Disabled = false;
                viewModel.EnableWrite = true;
                viewModel.IsProjectLoaded = true;
                viewModel.StartPage.Visible = false;
                viewModel.ConfigPage.Visible = false;
                viewModel.VisibleRead = true;
                viewModel.VisibleWrite = true;
                viewModel.Whited = false;
                viewModel.Message = "";
                viewModel.ErrorExist = false;
                // Grey light and empty message: nothing has been exchanged with a device yet.
                viewModel.TrafficLights = TrafficLight.Grey;
            }
        }

        private void mnuEnd_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Writes the configuration to the device. Each pass of the loop reads the device password;
        /// a protected device then gets the password dialog, and a NOTOK answer starts a new pass.
        /// OK writes, CANCEL reports an error, and ERROR writes nothing. The Read button stays
        /// disabled until WriteTimer fires.
        /// </summary>
        private void btnWrite_Click(object sender, RoutedEventArgs e)
        {
            // Set once the log file has been written, so a retried password does not write the log
            // again. Example: first answer wrong (NOTOK), log saved; second pass OK, no second
            // log.
            bool ok = false;

            // Marks Write as the active button; the same background color is set again in the exit
            // paths to undo this.
            btnWrite.Background = new SolidColorBrush(Color.FromArgb(255, 127, 204, 208));

            viewModel.EnableRead = false;
            btnRead.Foreground = new SolidColorBrush(Color.FromArgb(255, 135, 136, 138));

            PasswordDialog.PasswordDialogResult result = PasswordDialog.PasswordDialogResult.NOTOK;

            do
            {
                viewModel.Message = Properties.Resources.TX_SearchNFC;
                viewModel.TrafficLights = TrafficLight.Green;

                viewModel.EnableRead = false;
                viewModel.EnableWrite = false;

                btnWrite.Foreground = new SolidColorBrush(Colors.Black);
                // Lets WPF repaint the "searching" message and light before the blocking NFC call.
                DoEvents();

                viewModel.IsTimeout = false;
                // IsTimeout is reset just before, so only a timeout from this read is detected
                // below.
                viewModel.ReadPassword();
                DoEvents();

                // A timeout or red light means the password read failed; the handler restores both
                // buttons and returns without writing or starting WriteTimer.
                if ((viewModel.IsTimeout == false) && (viewModel.TrafficLights != TrafficLight.Red))
                {
                    viewModel.FillDeviceDataView();
                }
                else
                {
                    btnWrite.Background = new SolidColorBrush(Color.FromArgb(255, 236, 237, 237));
                    btnRead.Foreground = new SolidColorBrush(Colors.Black);

                    viewModel.EnableRead = true;
                    viewModel.EnableWrite = true;
                    return;
                }

                if (viewModel.DeviceData.PasswordProtection)
                {
                    DoEvents();
                    viewModel.Greyed = true;
                    viewModel.EnableWrite = false;

                    // After a factory set, or when the view model asks for it, the dialog shows
                    // the change-password text instead of the normal prompt.
                    if (viewModel.IsFactorySet || viewModel.PasswordShowChangeMsg)
                    {
                        this.PasswordDialog.txbText.Text = Properties.Resources.TX_PasswordChange;
                    }
                    else
                    {
                        this.PasswordDialog.txbText.Text = Properties.Resources.TX_PasswordText;
                    }

                    // Ties the dialog to the grey overlay that covers everything except the menu.
                    PasswordDialog.SetParent(recGreyed);

                    if (ok == false)
                    {
                        Util.SaveLogFile(viewModel.WriteMemDump, viewModel);
                        ok = true;
                    }

                    // Blocks until the user answers; NOTOK sends the loop back to read the
                    // password again.
                    result = PasswordDialog.ShowHandlerDialog(viewModel.DevicePassword);
                    viewModel.Greyed = false;
                    viewModel.EnableWrite = false;

                    viewModel.Password.Visible = true;
                }
                else
                {
                    // An unprotected device needs no dialog: the result follows the light, so the
                    // loop always ends after one pass.
                    if (viewModel.TrafficLights != TrafficLight.Red)
                    {
                        result = PasswordDialog.PasswordDialogResult.OK;
                    }
                    else
                    {
                        result = PasswordDialog.PasswordDialogResult.ERROR;
                    }
                }
            }
            while (result == PasswordDialog.PasswordDialogResult.NOTOK);

            // A timeout is checked again here, so an OK result alone is not enough to write.
            if (result == PasswordDialog.PasswordDialogResult.OK && viewModel.IsTimeout == false)
            {
                //remove protection for next write 
                if (viewModel.PasswordProtectionCleared || viewModel.IsFactorySet)
                {
                    viewModel.clearPassword();
                    viewModel.DevicePassword = "";
                    viewModel.DeviceData.PasswordProtection = false;
                }

                viewModel.Password.Visible = false;
                viewModel.Greyed = false;
                viewModel.EnableRead = false;
                viewModel.EnableWrite = false;

                viewModel.Message = Properties.Resources.TX_SearchNFC;
                viewModel.TrafficLights = TrafficLight.Green;
                DoEvents();

                // Unprotected devices reach this point with ok still false, so their log is
                // written here, just before the write.
                if (ok == false)
                {
                    Util.SaveLogFile(viewModel.WriteMemDump, viewModel);
                }

                viewModel.Message = "";
                // Writes the configuration, then reads the model back into the view model and
                // refreshes the device data shown.
                viewModel.Write();
                viewModel.CopyFromModelToViewModel();
                viewModel.FillDeviceDataView();

                DoEvents();
            }
            else if (result == PasswordDialog.PasswordDialogResult.CANCEL)
            {
                viewModel.Message = Properties.Resources.TXS_ErrNfcWrite;
                viewModel.TrafficLights = TrafficLight.Red;

                viewModel.Password.Visible = false;
                viewModel.Greyed = false;
                viewModel.EnableWrite = false;
            }

            viewModel.IsProjectLoaded = true;

            viewModel.EnableWrite = false;
            DoEvents();
            btnWrite.Background = new SolidColorBrush(Color.FromArgb(255, 236, 237, 237));
            DoEvents();

            // Write stays disabled until the timer fires. Removing the handler before adding it
            // keeps one subscription however often Write is clicked.
            WriteTimer.Enabled = true;
            WriteTimer.Elapsed -= WriteTimerElapsed;
            WriteTimer.Elapsed += WriteTimerElapsed;
            btnRead.Foreground = new SolidColorBrush(Colors.Black);

        }

        /// <summary>
        /// Runs on a timer thread about 200 ms after a write; turns Read and Write back on and
        /// stops the timer, so it fires only once per write.
        /// </summary>
        public void WriteTimerElapsed(Object source, ElapsedEventArgs e)
        {
            viewModel.EnableRead = true;
            viewModel.EnableWrite = true;
            WriteTimer.Enabled = false;
        }

        /// <summary>
        /// Reads the device into the model and view model. From the start page it also sets up the
        /// configuration screen; otherwise it refreshes the data in place and lets ReadTimer
        /// re-enable the buttons. In both paths it then checks the three OR outputs.
        /// </summary>
        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so a KMAT order string from an earlier device does not stay after
            // reading a different one.
            config.KMAT_OrderString = "";

            //if start page is visible, we need more information for page config:
            if (viewModel.StartPage.Visible)
            {
                try
                {
                    DoEvents();

                    // Start page: all buttons disabled
                    viewModel.EnableRead = false;
                    viewModel.EnableWrite = false;
                    viewModel.StartPage.Message = Properties.Resources.TX_SearchNFC;
                    viewModel.StartPage.TrafficLightsStart = TrafficLight.Green;

                    DoEvents();
                    viewModel.InfoMessageAlreadyViewed = false;
                    // Errors reported by Read set ErrorExist and do not throw, so the screen is
                    // still switched below, just with a red light.
                    viewModel.Read();

                    if (viewModel.ErrorExist == true)
                    {
                        // Only the start page's light turns red here; the main screen light is
                        // left as it was.
                        viewModel.StartPage.TrafficLightsStart = TrafficLight.Red;
                    }

                    viewModel.CopyFromModelToViewModel();
                    viewModel.IsProjectLoaded = true;
                    viewModel.IsDataRead = true;
                    viewModel.Disabled = false;
                    viewModel.Whited = false;

                    DoEvents();
                    viewModel.EnableWrite = true;
                    viewModel.VisibleRead = true;
                    viewModel.VisibleWrite = true;
                    viewModel.StartPage.Visible = false;
                    viewModel.IsTabStop = true;
                }
                catch (NfcException ex)
                {
                    if (ex.Status == NfcError.UsbConnectionFailed)
                    {
                        viewModel.EnableWrite = true;
                        viewModel.VisibleRead = true;
                        viewModel.StartPage.Message = Properties.Resources.TX_ReaderNotConnected;
                    }
                    else if (ex.Status == NfcError.Timeout)
                    {
                        viewModel.EnableWrite = true;
                        viewModel.VisibleRead = true;
                        viewModel.StartPage.Message = Properties.Resources.TX_NoQuint4Device;
                    }
                    else
                    {
                        viewModel.EnableWrite = true;
                        viewModel.VisibleRead = true;
                        viewModel.StartPage.Message = ex.Message;
                    }
                    // Shown for every kind of NFC failure, after the message is chosen.
                    viewModel.StartPage.TrafficLightsStart = TrafficLight.Red;
                }
            }
            else
            {
                try
                {
                    // Marks Read as the active button and greys the Write text while the read
                    // runs.
                    btnRead.Background = new SolidColorBrush(Color.FromArgb(255, 127, 204, 208));
                    btnWrite.Foreground = new SolidColorBrush(Color.FromArgb(255, 135, 136, 138));

                    viewModel.Message = Properties.Resources.TX_SearchNFC;
                    viewModel.TrafficLights = TrafficLight.Green;
                    viewModel.EnableWrite = false;
                    viewModel.EnableRead = false;
                    btnRead.Foreground = new SolidColorBrush(Colors.Black);
                    DoEvents();

                    viewModel.InfoMessageAlreadyViewed = false;
                    DoEvents();
                    viewModel.Read();

                    if (viewModel.ErrorExist == true)
                    {
                        viewModel.TrafficLights = TrafficLight.Red;
                        btnWrite.Foreground = new SolidColorBrush(Colors.Black);
                    }

                    viewModel.CopyFromModelToViewModel();
                    viewModel.IsDataRead = true;
                    viewModel.IsProjectLoaded = true;
                    // Both buttons stay disabled after a successful read until ReadTimer fires
                    // about 200 ms later.
                    viewModel.EnableWrite = false;
                    viewModel.EnableRead = false;
                    viewModel.Disabled = false;

                    DoEvents();
                    ReadTimer.Enabled = true;
                    // The handler is removed before being added, as with WriteTimer, so repeated
                    // reads do not stack handlers.
                    ReadTimer.Elapsed -= ReadTimerElapsed;
                    ReadTimer.Elapsed += ReadTimerElapsed;
                    btnRead.Background = new SolidColorBrush(Color.FromArgb(255, 236, 237, 237));
                    btnWrite.Foreground = new SolidColorBrush(Colors.Black);
                }
                catch (NfcException ex)
                {
                    if (ex.Status == NfcError.UsbConnectionFailed)
                    {
                        viewModel.EnableWrite = true;
                        viewModel.EnableRead = true;
                        viewModel.IsTabStop = true;
                        btnWrite.Foreground = new SolidColorBrush(Colors.Black);
                        viewModel.Message = Properties.Resources.TX_ReaderNotConnected;

                        btnRead.Background = new SolidColorBrush(Color.FromArgb(255, 236, 237, 237));
                    }
                    else if (ex.Status == NfcError.Timeout)
                    {
                        viewModel.EnableWrite = true;
                        viewModel.EnableRead = true;
                        viewModel.IsTabStop = true;
                        btnWrite.Foreground = new SolidColorBrush(Colors.Black);
                        viewModel.Message = Properties.Resources.TX_NoQuint4Device;

                        btnRead.Background = new SolidColorBrush(Color.FromArgb(255, 236, 237, 237));
                    }
                    else
                    {
                        viewModel.EnableWrite = true;
                        viewModel.EnableRead = true;
                        viewModel.IsTabStop = true;
                        btnWrite.Foreground = new SolidColorBrush(Colors.Black);
                        viewModel.Message = ex.Message;

                        btnRead.Background = new SolidColorBrush(Color.FromArgb(255, 236, 237, 237));
                    }
                    viewModel.TrafficLights = TrafficLight.Red;
                }
            }
            // Runs after success and after a caught NFC failure. If any of the three OR-output
            // checks fails, the screen is greyed and an info message is shown, while Write stays
            // enabled.
            if ((viewModel.CheckForInvalidOROut0() && viewModel.CheckForInvalidOROut1() && viewModel.CheckForInvalidOROut2()))
            {
                viewModel.Greyed = false;
            }
            else
            {
                viewModel.Greyed = true;
                viewModel.InfoMessage.Message = Properties.Resources.TXT_InvalidORDetected;
                viewModel.InfoMessageView();
                viewModel.EnableWrite = true;
            }
        }

        /// <summary>
        /// Counterpart of WriteTimerElapsed for reads: turns both buttons back on once and stops
        /// the timer.
        /// </summary>
        public void ReadTimerElapsed(Object source, ElapsedEventArgs e)
        {
            viewModel.EnableWrite = true;
            viewModel.EnableRead = true;
            ReadTimer.Enabled = false;
        }

        /// <summary>
        /// This function allows wpf to update the user interface.
        /// </summary>
        public static void DoEvents()
        {
            if (Application.Current != null)
            {
                // Invoke waits until an empty delegate runs at Background priority. By then, work
                // queued at higher priority, such as layout and rendering, has run, so changed
                // bindings are drawn. Without an Application, nothing happens.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the specification link from resources instead of the hyperlink's own target;
            // Handled stops WPF from navigating as well.
            Process.Start(new ProcessStartInfo(Properties.Resources.TX_SpecificationURI));
            e.Handled = true;
        }

        /// <summary>
        /// Starts a new configuration from a fixed part number; the other "new" menu handlers
        /// differ only in that number.
        /// </summary>
        private void mnuNew2904608_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904608";

            // Fills the configurator with that part number's defaults before SetNewConfig copies
            // them into the view model.
            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904600_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904600";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904601_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904601";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904610_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904610";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        /// <summary>
        /// Same pattern: load this part number's defaults, then switch to edit mode.
        /// </summary>
        private void mnuNew2904611_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904611";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904602_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904602";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904603_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904603";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        /// <summary>
        /// Same pattern as the other "new" handlers, with its own part number.
        /// </summary>
        private void mnuNew2904620_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904620";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904621_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904621";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904622_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904622";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        private void mnuNew2904623_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904623";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        /// <summary>
        /// Same pattern, with its own part number.
        /// </summary>
        private void mnuNew2904617_Click(object sender, RoutedEventArgs e)
        {
            string partNo = "2904617";

            configurationManager.LoadDeviceConfiguration(partNo, viewModel.Configurator);
            SetNewConfig();
        }

        /// <summary>
        /// Shared end step for factory set and new configurations: copies the model into the view
        /// model and puts the UI into edit mode.
        /// </summary>
        private void SetNewConfig()
        {
            // KMAT settings are cleared before the copy, so values from an earlier KMAT device do
            // not show in a standard configuration.
            viewModel.ClearKMATSettings();
            viewModel.CopyFromModelToViewModel();

            viewModel.IsProjectLoaded = true;
            viewModel.Disabled = false;
            viewModel.EnableWrite = true;
            viewModel.EnableRead = true;
            // Both password flags are reset, so a later write does not clear a password because of
            // an earlier session.
            viewModel.PasswordProtectionCleared = false;
            viewModel.PasswordProtectionSet = false;
            viewModel.StartPage.Visible = false;
            viewModel.ConfigPage.Visible = false;
            viewModel.VisibleRead = true;
            viewModel.VisibleWrite = true;
            viewModel.Whited = false;
            viewModel.Message = "";
            viewModel.ErrorExist = false;
            viewModel.TrafficLights = TrafficLight.Grey;
            viewModel.IsTabStop = true;

            // Marks the data as not read from a device, so a later factory set asks for a read
            // first, unless the caller sets it back to true.
            viewModel.IsDataRead = false;
        }
        #endregion
    }
}
