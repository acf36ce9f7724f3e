using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NFCDesktop;
using Quint4Configurator.Model;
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

        public Bench(string image)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            this.TagFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tag");
            if (!string.IsNullOrEmpty(image))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tags", image), this.TagFile);
            Environment.SetEnvironmentVariable("CR95HF_TAG", image == NoBoard ? null : this.TagFile);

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
        /// A text of the library's (PCLRes) or the window's (Resources) resources.
        /// </summary>
        public static string Text(Type assemblyType, string resources, string key)
        {
            return new System.Resources.ResourceManager(resources, assemblyType.Assembly).GetString(key);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CR95HF_TAG", null);
            File.Delete(this.TagFile);
        }
    }
}
