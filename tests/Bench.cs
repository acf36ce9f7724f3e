using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NFCDesktop;
using Quint4Configurator.Model;
using Quint4ConfiguratorPcl.ViewModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quint4Configurator.Tests
{
    /// <summary>
    /// The program's own chain (MainWindow.Init) over the CR95HF stand-in, whose tag is a copy of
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
            this.ViewModel = new MainViewModelBase(this.Configurator);
        }

        public string TagFile { get; private set; }

        public PowerSupplyConfigurator Configurator { get; private set; }

        public MainViewModelBase ViewModel { get; private set; }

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

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CR95HF_TAG", null);
            File.Delete(this.TagFile);
        }
    }
}
