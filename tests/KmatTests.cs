/*
 * Reads tag images that carry a customer-order string and checks what DeviceData and the
 * Configurator make of it. A 17-field order enables and shows the order and splits the displayed
 * part number from the base one. A 2-field string gives a hidden OEM string. A shorter string
 * patched into a plain image is dropped. The factory-settings test edits values, checks the branch
 * conditions, then replays the reset steps by hand, so the ordered values must replace the user's
 * edits.
 */
using System.Text;
using Quint4Configurator.Model;
using Xunit;

namespace Quint4Configurator.Tests
{
    /// <summary>
    /// Devices built to a customer order: the order string on the tag (0xAF..0xFE) and the
    /// factory-settings branches that rest on it (MainWindow.mnuFactorySet_Click).
    /// </summary>
    public class KmatTests
    {
        /// <summary>
        /// The string has 17 slash-separated fields, the count KMAT_NoParams must report. Its first
        /// field is the part number the device displays.
        /// </summary>
        private const string Order = "2907867/25.5/N/N/D/TH/0/PL/120/CH/1000/U/N/Y/N/0/0";

        [Fact]
        public void FullOrderIsRecognised()
        {
            using (var bench = new Bench("kmat_order.tag"))
            {
                bench.Read();
                var data = bench.ViewModel.DeviceData;

                Assert.True(data.KMAT_Enabled);
                Assert.True(data.KMAT_Visible);
                Assert.Equal(17, data.KMAT_NoParams);
                Assert.Equal(Order, data.KMAT_OrderString);
                Assert.Equal("2907867", data.DisplayPartNumber);
                // PartNumber stays the base product while DisplayPartNumber shows the order's
                // first field.
                Assert.Equal("2904601", data.PartNumber);
            }
        }

        [Fact]
        public void FactorySettingsOfAFullOrderRebuildTheOrderedConfiguration()
        {
            using (var bench = new Bench("kmat_order.tag"))
            {
                bench.Read();
                var vm = bench.ViewModel;
                // These edits differ from the ordered values, so the later asserts prove the reset
                // overwrote them, for example 27.00 back to 25.50.
                vm.OutputVoltage.OutputVoltageNFC = "27.00";
                vm.OutputVoltage.LeaveCommand.Execute(null);
                vm.Characteristic.HicupEnabled = true;
                vm.Characteristic.LeaveCommand.Execute(null);

                // mnuFactorySet_Click, KMAT branch
                Assert.True(vm.IsDataRead);
                // The replay below only models the KMAT branch if the read succeeded and the order
                // has all 17 fields.
                Assert.True(vm.DeviceData.KMAT_Enabled && vm.DeviceData.KMAT_NoParams == 17);
                vm.clearPassword();
                // The stored order string is copied into FactorySet before ResetDataKMAT runs with
                // the view model's order number and parameter values.
                vm.FactorySet.KMAT_Data = vm.DeviceData.KMAT_OrderString;
                vm.ResetDataKMAT(vm.KMAT_OrderNo, vm.KMAT_Parameter);
                // Without this copy, the screen would keep showing 27.00 and the assert on
                // OutputVoltageNFC would fail.
                vm.CopyFromModelToViewModel();

                var config = bench.Configurator;
                // The order's 25.5 field comes back as 25500 in the configuration and as "25.50"
                // on the screen.
                Assert.Equal(25500, config.GetIntValue(Parameters.VoutNomSetNfc));
                Assert.Equal(-99, config.GetDoubleValue(Parameters.VoutDrop));
                Assert.True(config.GetBoolValue(Parameters.Out0_Temp));
                Assert.True(config.GetBoolValue(Parameters.Out1_Pout));
                Assert.True(config.GetBoolValue(Parameters.Out1_Total));
                Assert.Equal(50, config.GetIntValue(Parameters.Out1_LimitPout));
                Assert.True(config.GetBoolValue(Parameters.Out2_RunTime));
                Assert.Equal(240000, config.GetIntValue(Parameters.Out2_LimitTotRuntime));
                Assert.Equal(1, config.GetIntValue(Parameters.Mode));
                Assert.False(config.GetBoolValue(Parameters.PowerBoost));
                Assert.True(config.GetBoolValue(Parameters.ExtraBoost));
                Assert.False(config.GetBoolValue(Parameters.RemoteEnable));
                Assert.Equal("25.50", vm.OutputVoltage.OutputVoltageNFC);
                Assert.Equal("2907867", vm.DeviceData.DisplayPartNumber);
            }
        }

        [Fact]
        public void CustomerDeviceIsRecognisedAndRefusesFactorySettings()
        {
            using (var bench = new Bench("kmat_customer.tag"))
            {
                bench.Read();
                var data = bench.ViewModel.DeviceData;

                // Two fields mark a customer device: the OEM string is filled, the order stays
                // hidden, and the base part number is displayed.
                Assert.Equal(2, data.KMAT_NoParams);
                Assert.Equal("ACME-LINE 7", data.KMAT_OEMString);
                Assert.False(data.KMAT_Visible);
                Assert.Equal("2904601", data.DisplayPartNumber);
                // mnuFactorySet_Click's first refusal
                Assert.True(data.KMAT_Enabled && data.KMAT_NoParams == 2);
            }
        }

        [Fact]
        public void OrderStringOfAnotherLengthIsDropped()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                var image = bench.Tag;
                // Fourteen ASCII bytes with three fields are written at offset 0xAF of a plain
                // image and assigned back to bench.Tag before the read.
                Encoding.ASCII.GetBytes("2907867/25.5/N").CopyTo(image, 0xAF);
                bench.Tag = image;
                bench.Read();
                var data = bench.ViewModel.DeviceData;

                Assert.False(data.KMAT_Enabled);
                // The Configurator's order string is emptied as well, not only flagged as
                // disabled.
                Assert.Equal("", bench.Configurator.KMAT_OrderString);
                Assert.Equal("2904601", data.DisplayPartNumber);
            }
        }
    }
}
