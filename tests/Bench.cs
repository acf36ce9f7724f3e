using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NFCDesktop;
using Quint4Configurator.Model;
using Quint4Configurator.Services;
using Quint4Configurator.Tools;
using Quint4Configurator.ViewModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quint4Configurator.Tests
{
    /// <summary>
    /// The program's own chain (MainWindow.Init: NFCCommunication, PowerSupplyCommunication,
    /// PowerSupplyConfigurator, MainViewModel, Util) over the CR95HF stand-in, whose tag is a copy of
    /// an image from Tags/ in a temporary file named by CR95HF_TAG.
    /// </summary>
    internal sealed class Bench : IDisposable
    {
        public const string NoBoard = null;
        public const string NoTag = "";

        private readonly bool ownsTag;

        public Bench(string image)
            : this(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tag"), image == NoBoard)
        {
            this.ownsTag = true;
            if (!string.IsNullOrEmpty(image))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tags", image), this.TagFile);
        }

        private Bench(string tagFile, bool noBoard)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            this.TagFile = tagFile;
            Environment.SetEnvironmentVariable("CR95HF_TAG", noBoard ? null : tagFile);

            this.Configurator = new PowerSupplyConfigurator(new PowerSupplyCommunication(new NFCCommunication()), null);
            this.ViewModel = new MainViewModel(this.Configurator);
            this.Util = new Util();
            this.Util.viewModel = this.ViewModel;
        }

        public string TagFile { get; private set; }

        public PowerSupplyConfigurator Configurator { get; private set; }

        public MainViewModel ViewModel { get; private set; }

        public Util Util { get; private set; }

        public byte[] Tag
        {
            get
            {
                string digits = new string(File.ReadAllText(this.TagFile).Where(Uri.IsHexDigit).ToArray());
                return Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16)).ToArray();
            }
            set
            {
                File.WriteAllLines(this.TagFile, Enumerable.Range(0, value.Length / 4).Select(i => BitConverter.ToString(value, i * 4, 4).Replace('-', ' ')));
            }
        }

        /// <summary>
        /// What the screens show: the summary of each settings screen.
        /// </summary>
        public string Screens()
        {
            var vm = this.ViewModel;
            return string.Join("|", vm.DeviceData.SummaryText, vm.OutputVoltage.SummaryText, vm.Characteristic.SummaryText, vm.Signalisation.SummaryText, vm.ControlInput.SummaryText);
        }

        /// <summary>
        /// A text of the library's (PCLRes) or the window's (Resources) resources.
        /// </summary>
        public static string Text(Type assemblyType, string resources, string key)
        {
            return new System.Resources.ResourceManager(resources, assemblyType.Assembly).GetString(key);
        }

        public static string Pcl(string key)
        {
            return Text(typeof(NfcDataEntry), "Quint4Configurator.Properties.PCLRes", key);
        }

        /// <summary>
        /// mnuNew29046xx_Click: the part's defaults, then SetNewConfig.
        /// </summary>
        public void NewConfiguration(string partNo)
        {
            new ConfigurationManager(new FileHelper(null)).LoadDeviceConfiguration(partNo, this.ViewModel.Configurator);
            this.ViewModel.ClearKMATSettings();
            this.ViewModel.CopyFromModelToViewModel();
        }

        /// <summary>
        /// btnRead_Click once the start page is closed.
        /// </summary>
        public void Read()
        {
            this.ViewModel.Read();
            this.ViewModel.CopyFromModelToViewModel();
            this.ViewModel.IsDataRead = true;
            this.ViewModel.IsProjectLoaded = true;
        }

        /// <summary>
        /// btnWrite_Click: ReadPassword, FillDeviceDataView, the password dialog when the device
        /// is protected (answered with the given password), then Write.
        /// </summary>
        public void Write(string password = null)
        {
            var vm = this.ViewModel;
            vm.IsTimeout = false;
            vm.ReadPassword();
            if (vm.IsTimeout || vm.TrafficLights == TrafficLight.Red)
                return;
            vm.FillDeviceDataView();
            if (vm.DeviceData.PasswordProtection)
                Assert.Equal(password.PadRight(6, ' '), vm.DevicePassword);
            if (vm.PasswordProtectionCleared || vm.IsFactorySet)
                vm.clearPassword();
            vm.Message = "";
            vm.Write();
            vm.CopyFromModelToViewModel();
            vm.FillDeviceDataView();
        }

        /// <summary>
        /// Writes, then reads the same tag through a new chain, as after restarting the program.
        /// </summary>
        public Bench WriteAndReadAgain(string password = null)
        {
            this.Write(password);
            var again = new Bench(this.TagFile, false);
            again.Read();
            return again;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CR95HF_TAG", null);
            if (this.ownsTag)
                File.Delete(this.TagFile);
        }
    }
}
