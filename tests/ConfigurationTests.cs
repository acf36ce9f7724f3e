using System.IO;
using System.Linq;
using Quint4Configurator.Model;
using Quint4Configurator.Tools;
using Xunit;

namespace Quint4Configurator.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Judges the raw bytes the program wrote, apart from the chain under test.
        /// </summary>
        private static readonly ChecksumCrc Crc = new ChecksumCrc();

        [Theory]
        [InlineData("2904608", "QUINT4-PS/1AC/12DC/15", "12.00")]
        [InlineData("2904623", "QUINT4-PS/3AC/24DC/40", "24.00")]
        public void NewConfigurationShowsThePart(string partNo, string description, string voltage)
        {
            // NoTag gives a board with no tag, so only the defaults are shown; the light stays
            // Grey because the device was never reached.
            using (var bench = new Bench(Bench.NoTag))
            {
                bench.NewConfiguration(partNo);

                Assert.Equal(TrafficLight.Grey, bench.ViewModel.TrafficLights);
                Assert.Equal(partNo, bench.ViewModel.DeviceData.PartNumber);
                Assert.Equal(description, bench.ViewModel.DeviceData.DeviceDescription);
                // The voltage text has a dot because Bench sets the invariant culture.
                Assert.Equal(voltage, bench.ViewModel.OutputVoltage.OutputVoltageNFC);
            }
        }

        [Fact]
        public void DeviceListHoldsEveryPartAndChoosingOneLoadsIt()
        {
            using (var bench = new Bench(Bench.NoTag))
            {
                var page = bench.ViewModel.ConfigPage;
                // The order is fixed: index 10 is 2904622, the 3-phase 24 V, 20 A part.
                Assert.Equal(new[] { "2904600", "2904601", "2904602", "2904603", "2904608", "2904610", "2904611", "2904617", "2904620", "2904621", "2904622", "2904623" },
                    page.DeviceList.Select(d => d.PartNo));
                Assert.Equal("3 phase, 24 V, 20 A", page.DeviceList[10].Description);

                foreach (var device in page.DeviceList)
                {
                    // Setting SelectedDevice alone loads the part into the screens. Type is
                    // compared trimmed, so the list may pad it. The three error texts joined must
                    // be empty, meaning every screen accepted the defaults.
                    page.SelectedDevice = device;
                    Assert.Equal(device.PartNo, bench.ViewModel.DeviceData.PartNumber);
                    Assert.Equal(device.Type.Trim(), bench.ViewModel.DeviceData.DeviceDescription);
                    Assert.Equal("", bench.ViewModel.OutputVoltage.ErrorMessage + bench.ViewModel.Characteristic.ErrorMessage + bench.ViewModel.Signalisation.ErrorMessage);
                }
            }
        }

        [Fact]
        public void WriteStoresTheChangeAndKeepsTheDeviceData()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var before = bench.Tag;
                bench.Read();
                // The edited text reaches the model only through LeaveCommand; without it the
                // write would store the old voltage.
                bench.ViewModel.OutputVoltage.OutputVoltageNFC = "27.00";
                bench.ViewModel.OutputVoltage.LeaveCommand.Execute(null);
                // Captured before writing, so the reread through a fresh chain must show exactly
                // the same summaries.
                string shown = bench.Screens();
                // WriteAndReadAgain writes, then reads the same tag file through a new Bench, as
                // after a restart.
                using (var again = bench.WriteAndReadAgain())
                {
                    Assert.Equal(TrafficLight.Green, bench.ViewModel.TrafficLights);
                    Assert.EndsWith(Bench.Pcl("TXS_ParametersWrite"), bench.ViewModel.Message);
                    Assert.Equal(TrafficLight.Green, again.ViewModel.TrafficLights);
                    Assert.Equal(shown, again.Screens());
                    Assert.Equal("27.00", again.ViewModel.OutputVoltage.OutputVoltageNFC);
                    // The device mark comes from the tag image, so a read-change-write must carry
                    // it through.
                    Assert.Equal("LINE1", again.ViewModel.DeviceData.DeviceMark);
                }

                var after = bench.Tag;
                // On the raw bytes: valid checksums, the first 0x100 bytes and the 16 bytes from
                // 0x144 to 0x153 untouched, yet the image as a whole changed.
                Assert.True(Crc.CheckAllChecksums(after));
                Assert.Equal(before.Take(0x100), after.Take(0x100));
                Assert.Equal(before.Skip(0x144).Take(0x10), after.Skip(0x144).Take(0x10));
                Assert.NotEqual(before, after);
            }
        }

        [Fact]
        public void WriteOfAnotherPartIsRefused()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var before = bench.Tag;
                // A fresh 2904600 configuration against a 2904601 tag: the write must stop with
                // WrongDeviceType and leave every byte as it was.
                bench.NewConfiguration("2904600");
                bench.Write();

                Assert.Equal(TrafficLight.Red, bench.ViewModel.TrafficLights);
                Assert.Equal(new NfcException(NfcError.WrongDeviceType).Message, bench.ViewModel.Message);
                Assert.Equal(before, bench.Tag);
            }
        }

        [Fact]
        public void WriteOfAnUnreadableFieldIsRefused()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var before = bench.Tag;
                bench.NewConfiguration("2904601");
                // A text that is not a number must stop the write before any byte reaches the tag.
                bench.ViewModel.OutputVoltage.OutputVoltageDrop = "-";
                bench.Write();

                Assert.Equal(TrafficLight.Red, bench.ViewModel.TrafficLights);
                Assert.Equal(before, bench.Tag);
            }
        }

        [Fact]
        public void TagLostDuringWriteIsReported()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                bench.Configurator.ProgressChanged += (s, e) =>
                {
                    if (bench.Configurator.Progress == 50 && bench.ViewModel.Message == Bench.Pcl("TXS_Writing"))
                        File.Delete(bench.TagFile);
                };
                bench.Write();

                Assert.Equal(TrafficLight.Red, bench.ViewModel.TrafficLights);
                Assert.Equal(new NfcException(NfcError.ReadFailedWriteCanceled).Message, bench.ViewModel.Message);
            }
        }

        [Fact]
        public void ReadPasswordShowsTheTagsProtection()
        {
            using (var bench = new Bench("2904622_locked.tag"))
            {
                bench.NewConfiguration("2904622");
                // No read first: ReadPassword alone takes the password from the locked image,
                // padded to six characters ("abcd" plus two spaces), the form the password dialog
                // compares against.
                bench.ViewModel.ReadPassword();
                bench.ViewModel.FillDeviceDataView();

                Assert.True(bench.ViewModel.DeviceData.PasswordProtection);
                Assert.Equal("abcd  ", bench.ViewModel.DevicePassword);
            }
        }

        [Fact]
        public void FactorySettingsRestoreThePartsDefaults()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var vm = bench.ViewModel;
                bench.Read();
                vm.OutputVoltage.OutputVoltageNFC = "27.00";
                vm.OutputVoltage.LeaveCommand.Execute(null);
                // 27.00 gives a stored value whose third is 9000; the defaults below give 8000,
                // from 24.00.
                Assert.Equal(9000, vm.Configurator.GetIntValue(Parameters.VoutNomSetNfc) / 3);

                // mnuFactorySet_Click, standard branch
                vm.clearPassword();
                bench.NewConfiguration(vm.DeviceData.PartNumber);

                Assert.Equal(8000, vm.Configurator.GetIntValue(Parameters.VoutNomSetNfc) / 3);
                Assert.Equal(1, vm.Configurator.GetIntValue(Parameters.Mode));
                Assert.False(vm.Configurator.GetBoolValue(Parameters.Out0_Temp));
                Assert.Equal("24.00", vm.OutputVoltage.OutputVoltageNFC);
                Assert.Equal("", vm.DeviceData.DeviceMark);
                // Still Green from the earlier read, unlike a new configuration with no tag, which
                // shows Grey.
                Assert.Equal(TrafficLight.Green, vm.TrafficLights);
                // The reset must survive a write and a reread, down to the default analog end and
                // ON delay.
                using (var again = bench.WriteAndReadAgain())
                {
                    Assert.Equal(TrafficLight.Green, vm.TrafficLights);
                    Assert.Equal(TrafficLight.Green, again.ViewModel.TrafficLights);
                    Assert.Equal("24.00", again.ViewModel.OutputVoltage.OutputVoltageNFC);
                    Assert.Equal(1, again.Configurator.GetIntValue(Parameters.Mode));
                    Assert.Equal("30", again.ViewModel.Signalisation.Out2AnalogEnd);
                    Assert.Equal("0.1", again.ViewModel.ControlInput.DelayON);
                }
            }
        }
    }
}
