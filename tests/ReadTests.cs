/*
 * Checks Read against a good image, a missing board, a missing tag and a corrupted image. The good
 * image fills every screen, sets a green light and ends the message with the read text. A missing
 * board or tag makes Read throw an NfcException with a matching status and a red light; the tag
 * case throws only after a wait. A broken checksum does not throw: it sets the red light and
 * message, loads no part number, and the start page's Read command shows the same error.
 */
using System.Diagnostics;
using Quint4Configurator.Model;
using Quint4Configurator.Tools;
using Quint4ConfiguratorPcl.ViewModel;
using Xunit;

namespace Quint4Configurator.Tests
{
    public class ReadTests
    {
        [Fact]
        public void ReadShowsTheTagsDeviceAndSettings()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var vm = bench.ViewModel;
                bench.Read();

                Assert.Equal(TrafficLight.Green, vm.TrafficLights);
                // Only the end of the message is fixed, so text before the read notice does not
                // break the test.
                Assert.EndsWith(Bench.Pcl("TXS_ParametersRead"), vm.Message);
                Assert.Equal("2904601", vm.DeviceData.PartNumber);
                Assert.Equal("29046010124" + "12A1234", vm.DeviceData.SerialNumber);
                Assert.Equal("QUINT4-PS/1AC/24DC/10", vm.DeviceData.DeviceDescription);
                Assert.Equal("25.50", vm.OutputVoltage.OutputVoltageNFC);
                Assert.Equal("LINE1", vm.DeviceData.DeviceMark);
                Assert.True(vm.Characteristic.HicupEnabled);
                Assert.Equal(SignalisationViewModel.OutSelValue.Temp, vm.Signalisation.SelectedOut1First);
                Assert.Equal(SignalisationViewModel.OutSelValue.Uout, vm.Signalisation.SelectedOut3First);
                Assert.Equal("95", vm.Signalisation.Out3ValueFirst);
                Assert.Equal("0.1", vm.ControlInput.DelayON);
                Assert.False(vm.DeviceData.PasswordProtection);
            }
        }

        [Fact]
        public void ReadWithoutBoardThrowsUsbConnectionFailed()
        {
            using (var bench = new Bench(Bench.NoBoard))
            {
                var vm = bench.ViewModel;
                // Here Read throws; in the checksum test it returns normally.
                var ex = Assert.Throws<NfcException>(() => vm.Read());

                Assert.Equal(NfcError.UsbConnectionFailed, ex.Status);
                Assert.False(string.IsNullOrEmpty(vm.Message));
                Assert.Equal(TrafficLight.Red, vm.TrafficLights);
            }
        }

        [Fact]
        public void ReadWithoutTagTimesOutAfterTheTimer()
        {
            using (var bench = new Bench(Bench.NoTag))
            {
                var vm = bench.ViewModel;
                var watch = Stopwatch.StartNew();
                var ex = Assert.Throws<NfcException>(() => vm.Read());

                Assert.Equal(NfcError.Timeout, ex.Status);
                Assert.True(vm.IsTimeout);
                Assert.Equal(TrafficLight.Red, vm.TrafficLights);
                // The 9 to 20 second window proves Read waited for its timer instead of failing at
                // once, with headroom for slow machines.
                Assert.InRange(watch.ElapsedMilliseconds, 9000, 20000);
            }
        }

        [Fact]
        public void ImageWithBrokenChecksumIsNotLoaded()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var image = bench.Tag;
                // XOR with 0x01 flips the lowest bit of the byte at 0x112, so the image differs
                // from the original in one bit.
                image[0x112] ^= 0x01;
                bench.Tag = image;
                var vm = bench.ViewModel;
                // Read is called outside Assert.Throws, so a checksum failure must come back as
                // state on the view model.
                vm.Read();

                Assert.Equal(TrafficLight.Red, vm.TrafficLights);
                // The expected text is taken from a new NfcException, so the test follows that
                // class's wording.
                Assert.Equal(new NfcException(NfcError.ChecksumError).Message, vm.Message);
                Assert.Null(vm.DeviceData.PartNumber);

                // Visible is set first so the assert after Read shows the start page stays open on
                // failure.
                vm.StartPage.Visible = true;
                vm.StartPage.ReadCommand.Execute(null);
                Assert.True(vm.StartPage.Visible);
                Assert.Equal(TrafficLight.Red, vm.StartPage.TrafficLightsStart);
                Assert.Equal(new NfcException(NfcError.ChecksumError).Message, vm.StartPage.Message);
            }
        }
    }
}
