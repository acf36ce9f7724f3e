/*
 * Drives each screen's view model the way the UI would: set properties, execute LeaveCommand, then
 * check the Configurator's raw values, the summary text, and the values a fresh read shows through
 * WriteAndReadAgain. Most tests start from a read of the 2904601 image. Tests on a NoTag bench
 * build the configuration with NewConfiguration and may set parameters directly, then call
 * CopyFromModelToViewModel to see how the screens present them. Rejected input shows up as an
 * ArgumentException from the setter, an ErrorMessage, and an unchanged value. Every Bench,
 * including those from WriteAndReadAgain, is disposed by its using block.
 */
using System;
using System.Linq;
using Quint4Configurator.Model;
using Quint4ConfiguratorPcl.ViewModel;
using Xunit;
using Sel = Quint4ConfiguratorPcl.ViewModel.SignalisationViewModel.OutSelValue;

namespace Quint4Configurator.Tests
{
    /// <summary>
    /// Each settings screen: the user's choices reach the configuration on Leave, are written,
    /// and are shown again after a read; the slips and rejects each screen rests on.
    /// </summary>
    public class ScreenTests
    {
        [Fact]
        public void OutputVoltageScreenWritesVoltageAndParallelMode()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.OutputVoltage;
                screen.OutputVoltageNFC = "26.50";
                screen.OutputVoltageDrop = "-0.30";
                // The summary already lists the drop after the property is set, before Leave runs.
                Assert.Contains(Bench.Pcl("TXS_SummaryVoltageDrop") + " = -0.30 V", screen.AppSummaryText);
                screen.ParallelMode = true;
                screen.LeaveCommand.Execute(null);

                var config = bench.Configurator;
                // The expected numbers pin the conversion exactly: 26.50 is stored as 26499 and
                // -0.30 as -501, while the reread still shows 26.50. Any change to the conversion
                // must update these values.
                Assert.Equal(26499, config.GetIntValue(Parameters.VoutNomSetNfc));
                Assert.Equal(-501, config.GetDoubleValue(Parameters.VoutDrop));
                // Leave also raises WriteNfcData, the flag the profile test sets by hand before
                // saving.
                Assert.True(config.GetBoolValue(Parameters.WriteNfcData));
                using (var again = bench.WriteAndReadAgain())
                {
                    Assert.Equal("26.50", again.ViewModel.OutputVoltage.OutputVoltageNFC);
                    Assert.True(again.ViewModel.OutputVoltage.ParallelMode);
                    // With parallel mode written, the reread shows the drop field disabled.
                    Assert.False(again.ViewModel.OutputVoltage.VoltageDropEnabled);
                }
            }
        }

        [Theory]
        [InlineData("2904601", "-0.10")]
        [InlineData("2904608", "-0.05")]
        public void DeactivatedVoltageDropIsNeitherActiveNorListed(string partNo, string drop)
        {
            // The theory covers two part numbers whose default drops differ: -0.10 and -0.05.
            using (var bench = new Bench(Bench.NoTag))
            {
                bench.NewConfiguration(partNo);
                var screen = bench.ViewModel.OutputVoltage;
                screen.ParallelMode = false;
                screen.LeaveCommand.Execute(null);
                bench.ViewModel.CopyFromModelToViewModel();

                // With parallel mode off, the default drop value is still shown, but it is
                // disabled and left out of the summary.
                Assert.Equal(drop, screen.OutputVoltageDrop);
                Assert.False(screen.VoltageDropEnabled);
                Assert.DoesNotContain(Bench.Pcl("TXS_SummaryVoltageDrop"), screen.AppSummaryText);
            }
        }

        [Fact]
        public void OutputVoltageRejectsValuesOutOfRangeAndIllegalCharacters()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.OutputVoltage;

                Assert.Throws<ArgumentException>(() => screen.OutputVoltageNFC = "35.00");
                // 35.00 is outside this device's range of 23.90 to 29.60, and the failed set
                // leaves 25.50 in place.
                Assert.Equal(string.Format(Bench.Pcl("TXS_ValueBetween"), "23.90", "29.60"), screen.ErrorMessage);
                Assert.True(bench.ViewModel.ErrorExist);
                Assert.Equal("25.50", screen.OutputVoltageNFC);

                Assert.Throws<ArgumentException>(() => screen.OutputVoltageNFC = "2x.5");
                Assert.Equal(string.Format(Bench.Pcl("TXT_IllegalChar"), "x"), screen.ErrorMessage);

                // The Min and Max fields are held to that same range.
                Assert.Throws<ArgumentException>(() => screen.OutputVoltageMin = "20.00");
                Assert.Throws<ArgumentException>(() => screen.OutputVoltageMax = "35.00");
                Assert.Equal("23.90", screen.OutputVoltageMin);
                Assert.Equal("29.60", screen.OutputVoltageMax);

                string message, cut;
                // In this argument order, "24x5" fails validation against 0 to 30, and the cut
                // output keeps the part before the illegal character: "24".
                Assert.False(bench.ViewModel.ValidateDoubleValue(out message, "24x5", out cut, "0", "30"));
                Assert.Equal("24", cut);
            }
        }

        [Fact]
        public void CharacteristicScreenWritesFuseMode()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.Characteristic;
                // Choosing fuse mode clears the hiccup option.
                screen.FuseCommand.Execute(null);
                Assert.False(screen.HicupEnabled);
                // the radio group clears the button it leaves
                screen.HicupEnabled = false;
                screen.DelayTime = "2.5";
                screen.FuseCurrentPercent = "80";
                screen.FuseCurrentDerated = true;
                screen.LeaveCommand.Execute(null);

                var config = bench.Configurator;
                // DelayTime "2.5" seconds is stored as 2500, and the percent as 80. The Derated
                // box maps to FusePowerReference.
                Assert.Equal(2, config.GetIntValue(Parameters.Mode));
                Assert.Equal(2500, config.GetIntValue(Parameters.TFuseMax));
                Assert.Equal(80, config.GetIntValue(Parameters.FuseTriggerFactor));
                Assert.True(config.GetBoolValue(Parameters.FusePowerReference));
                Assert.True(config.GetBoolValue(Parameters.PowerBoost));
                Assert.False(config.GetBoolValue(Parameters.ExtraBoost));
                Assert.StartsWith(Bench.Pcl("TXS_SummaryFuseMode"), screen.AppSummaryText);
                // This summary writes "= 2.5 s" with a space; the control-input summary below
                // writes "2.5s" without one.
                Assert.Contains(Bench.Pcl("TXS_SummaryDelayTime") + " = 2.5 s", screen.AppSummaryText);
                Assert.Contains(Bench.Pcl("TXS_SummaryCurrent") + " = 80 %", screen.AppSummaryText);
                using (var again = bench.WriteAndReadAgain())
                {
                    Assert.True(again.ViewModel.Characteristic.FusemodeEnabled);
                    Assert.Equal("2.5", again.ViewModel.Characteristic.DelayTime);
                    Assert.Equal("80", again.ViewModel.Characteristic.FuseCurrentPercent);
                }

                // After Leave, the percent still accepts only 25 to 100, so 120 is rejected.
                Assert.Throws<ArgumentException>(() => screen.FuseCurrentPercent = "120");
                Assert.Equal(string.Format(Bench.Pcl("TXS_ValueBetween"), "25", "100"), screen.ErrorMessage);
            }
        }

        [Fact]
        public void ControlInputScreenWritesRemoteInputAndDelays()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.ControlInput;
                var changed = new System.Collections.Generic.List<string>();
                // The names of raised PropertyChanged events are collected to prove the two
                // Selected delay setters notify.
                screen.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                screen.SelectedDelayON = "2.0";
                screen.SelectedDelayOFF = "1.0";
                Assert.Contains("SelectedDelayON", changed);
                Assert.Contains("SelectedDelayOFF", changed);
                // The Off option is cleared before On is set, as the radio pair on screen would
                // do.
                screen.OnPSUGNDOff = false;
                screen.OnPSUGNDOn = true;
                screen.DelayON = "2.5";
                screen.DelayOFF = "1.5";
                screen.LeaveCommand.Execute(null);

                var config = bench.Configurator;
                Assert.Equal(0, config.GetIntValue(Parameters.RemoteEdge));
                Assert.True(config.GetBoolValue(Parameters.RemoteEnable));
                // The third argument compares the doubles to 3 decimal places.
                Assert.Equal(2.5, config.GetDoubleValue(Parameters.SwitchOnDelay), 3);
                Assert.Equal(1.5, config.GetDoubleValue(Parameters.SwitchOffDelay), 3);
                Assert.Contains(Bench.Pcl("TXS_SummaryDelayOn") + " = 2.5s", screen.AppSummaryText);
                Assert.Contains(Bench.Pcl("TXS_SummaryDelayOff") + " = 1.5s", screen.AppSummaryText);
                using (var again = bench.WriteAndReadAgain())
                {
                    Assert.True(again.ViewModel.ControlInput.OnPSUGNDOn);
                    Assert.Equal("2.5", again.ViewModel.ControlInput.DelayON);
                    Assert.Equal("1.5", again.ViewModel.ControlInput.DelayOFF);
                }

                // The setter still rejects out-of-range input after Leave and a write.
                Assert.Throws<ArgumentException>(() => screen.DelayON = "13");
            }
        }

        [Fact]
        public void SignalisationScreenWritesOut2AndItsInversion()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.Signalisation;
                // Analog is cleared before Digital is set, the same order the later Out2 tests
                // use.
                screen.Out2Analog = false;
                screen.Out2Digital = true;
                screen.SelectedOut2First = Sel.PoutP;
                screen.Out2ValueFirst = "80";
                screen.SelectedOut2Invert = SignalisationViewModel.OutInvertValue.LOW;
                screen.LeaveCommand.Execute(null);

                var config = bench.Configurator;
                // The screen's outputs map one lower in the Configurator: screen Out1 uses Out0_
                // parameters, Out2 uses Out1_, and Out3 uses Out2_. Out0_Temp stays set from the
                // image.
                Assert.True(config.GetBoolValue(Parameters.Out0_Temp));
                // Control is 1 with Out2 digital; the NoTag test below sets it to 1 for the same
                // view.
                Assert.Equal(1, config.GetIntValue(Parameters.Control));
                Assert.True(config.GetBoolValue(Parameters.Out1_Pout));
                Assert.Equal(80, config.GetIntValue(Parameters.Out1_LimitPout));
                Assert.True(config.GetBoolValue(Parameters.Out1_Total));
                using (var again = bench.WriteAndReadAgain())
                {
                    var shown = again.ViewModel.Signalisation;
                    Assert.Equal(Sel.Temp, shown.SelectedOut1First);
                    Assert.True(shown.Out2Digital);
                    Assert.Equal(Sel.PoutP, shown.SelectedOut2First);
                    Assert.Equal("80", shown.Out2ValueFirst);
                    Assert.Equal(SignalisationViewModel.OutInvertValue.LOW, shown.SelectedOut2Invert);
                    // Changing Out2's inversion leaves Out1's at HIGH.
                    Assert.Equal(SignalisationViewModel.OutInvertValue.HIGH, shown.SelectedOut1Invert);
                }
            }
        }

        [Fact]
        public void SecondConditionOfOut2IsShownOnOut2()
        {
            using (var bench = new Bench(Bench.NoTag))
            {
                bench.NewConfiguration("2904601");
                var config = bench.Configurator;
                // Raw flags are set on the Configurator first, and CopyFromModelToViewModel then
                // shows how the screen decodes them.
                config.SetIntValue(Parameters.Control, 1);
                config.SetBoolValue(Parameters.Out1_Vout, true);
                config.SetBoolValue(Parameters.Out1_Vout3, true);
                config.SetIntValue(Parameters.Out1_LimitVout, 95);
                config.SetBoolValue(Parameters.Out1_Pout, true);
                config.SetIntValue(Parameters.Out1_LimitPout, 80);
                bench.ViewModel.CopyFromModelToViewModel();

                var screen = bench.ViewModel.Signalisation;
                // The Vout pair plus Pout on Out1_ parameters shows on screen Out2 as Uout AND
                // PoutP. Only Out2's second value field is enabled.
                Assert.Equal(Sel.Uout, screen.SelectedOut2First);
                Assert.Equal(SignalisationViewModel.OutConnectValue.AND, screen.SelectedOut2Connection);
                Assert.Equal(Sel.PoutP, screen.SelectedOut2Second);
                Assert.Equal("80", screen.Out2ValueSecond);
                Assert.True(screen.Out2ValueSecondEnabled);
                Assert.False(screen.Out3ValueSecondEnabled);
            }
        }

        [Fact]
        public void EvalResetsEveryOldConditionAndLinksOut1314ByItsConnection()
        {
            using (var bench = new Bench(Bench.NoTag))
            {
                bench.NewConfiguration("2904601");
                var config = bench.Configurator;
                // Two leftover second-condition flags are planted on Out0 before Leave.
                config.SetBoolValue(Parameters.Out0_RunTime2, true);
                config.SetBoolValue(Parameters.Out0_Temp2, true);
                var screen = bench.ViewModel.Signalisation;
                screen.SelectedOut3First = Sel.Time;
                screen.Out3ValueFirst = "100";
                screen.SelectedOut3Second = Sel.Temp;
                screen.SelectedOut3Connection = SignalisationViewModel.OutConnectValue.NONE;
                screen.LeaveCommand.Execute(null);

                // Leave clears them even though screen Out1 was never touched.
                Assert.False(config.GetBoolValue(Parameters.Out0_RunTime2));
                Assert.False(config.GetBoolValue(Parameters.Out0_Temp2));
                // With connection NONE, only Out3's first condition is written; Time becomes
                // Out2_RunTime, and the chosen second condition, Temp, is not.
                Assert.True(config.GetBoolValue(Parameters.Out2_RunTime));
                Assert.False(config.GetBoolValue(Parameters.Out2_RunTime3));
                Assert.False(config.GetBoolValue(Parameters.Out2_Temp3));
            }
        }

        [Fact]
        public void SummaryLineOfEachOutputNamesItsOwnCondition()
        {
            using (var bench = new Bench(Bench.NoTag))
            {
                bench.NewConfiguration("2904601");
                var screen = bench.ViewModel.Signalisation;
                screen.SelectedOut1First = Sel.Uout;
                screen.Out1ValueFirst = "95";
                screen.Out2Analog = false;
                screen.Out2Digital = true;
                screen.SelectedOut2First = Sel.PoutP;
                screen.Out2ValueFirst = "80";
                screen.SelectedOut3First = Sel.UoutOVP;

                // The summary holds one line per output, in the order Out1, Out2, Out 13/14,
                // separated by Environment.NewLine.
                var lines = screen.AppSummaryText.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Contains("> 95%", lines[0]);
                Assert.Contains("< 80%", lines[1]);
                Assert.DoesNotContain("95", lines[1]);
                // The third line is compared ignoring case.
                Assert.StartsWith("Out 13/14: " + Bench.Pcl("TXS_SummaryOutClosedIf"), lines[2], StringComparison.OrdinalIgnoreCase);
            }
        }

        [Fact]
        public void Out2BackToAnalogStartsOnPowerAlone()
        {
            using (var bench = new Bench(Bench.NoTag))
            {
                bench.NewConfiguration("2904601");
                var screen = bench.ViewModel.Signalisation;
                // The current type is chosen first, so the later assert proves the switch back to
                // analog replaced it.
                screen.Out2AnalogOutTypeSelected = Bench.Pcl("TXS_IOut");
                screen.Out2Analog = false;
                screen.Out2Digital = true;
                screen.Out2Digital = false;
                screen.Out2Analog = true;

                // Returning to analog resets the type to power, disables the current option, and
                // the summary shows a 0 W to 240 W range.
                Assert.Equal(Bench.Pcl("TXS_POutP"), screen.Out2AnalogOutTypeSelected);
                Assert.False(screen.Out2AnalogIoutEnabled);
                Assert.Contains("(0W - 240W)", screen.AppSummaryText);
            }
        }

        [Fact]
        public void DeviceDataScreenWritesMarkAndPassword()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.DeviceData;
                screen.DeviceMark = "AB-12";
                screen.DisplayPassword = "abcd";
                screen.CommitPassword = "abcd";
                screen.WriteProtectionCommand.Execute(null);
                screen.LeaveCommand.Execute(null);

                var config = bench.Configurator;
                // Each mark character is stored as its own parameter and compared as a char code:
                // 'A' is the first character of "AB-12" and '2' the fifth. LockPW_4 holds 'd', the
                // fourth password character.
                Assert.Equal('A', config.GetIntValue(Parameters.Cu_DeviceMark_01));
                Assert.Equal('2', config.GetIntValue(Parameters.Cu_DeviceMark_05));
                Assert.Equal(1, config.GetIntValue(Parameters.Lock_Access));
                Assert.Equal('d', config.GetIntValue(Parameters.LockPW_4));
                // The date code comes from the read image.
                Assert.Contains(Bench.Pcl("TXS_Datecode") + " : 2412", screen.Summary);
                // The password is passed because the written device is now locked.
                using (var again = bench.WriteAndReadAgain("abcd"))
                {
                    Assert.Equal("AB-12", again.ViewModel.DeviceData.DeviceMark);
                    Assert.True(again.ViewModel.DeviceData.PasswordProtection);
                    // The stored password reads back as "abcd" padded with two spaces to six
                    // characters.
                    Assert.Equal("abcd  ", again.ViewModel.DevicePassword);
                }
            }
        }

        [Fact]
        public void DeviceDataRejectsIllegalMarkAndUnequalPasswords()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var screen = bench.ViewModel.DeviceData;

                Assert.Throws<ArgumentException>(() => screen.DeviceMark = "AB\u00e412");
                Assert.Equal(string.Format(Bench.Pcl("TXT_IllegalCharDeviceDesc"), "\u00e4"), screen.ErrorMessage);
                Assert.Equal("LINE1", screen.DeviceMark);

                screen.DisplayPassword = "abcd";
                screen.CommitPassword = "abce";
                screen.WriteProtectionCommand.Execute(null);
                Assert.Equal(Bench.Pcl("TXT_PasswordNotEqual"), screen.ErrorMessage);
                // Unequal entries leave protection off.
                Assert.False(screen.PasswordProtection);
            }
        }

        [Fact]
        public void PasswordScreenAcceptsTheDevicePasswordAsPadded()
        {
            using (var bench = new Bench("2904622_locked.tag"))
            {
                // The order matters: a configuration for the part number, then the device's
                // password, then the device-data view, before the password screen is used.
                bench.NewConfiguration("2904622");
                bench.ViewModel.ReadPassword();
                bench.ViewModel.FillDeviceDataView();
                var screen = bench.ViewModel.Password;

                // Visible is set before each attempt, so each Write starts from an open screen.
                screen.Visible = true;
                screen.Password = "abce";
                screen.WriteCommand.Execute(null);
                Assert.False(bench.ViewModel.WritingAllowed);

                screen.Visible = true;
                screen.Password = "abcd";
                screen.WriteCommand.Execute(null);
                Assert.True(bench.ViewModel.WritingAllowed);
            }
        }

        [Fact]
        public void MessageScreenResetsThresholdsTheBoostsNoLongerAllow()
        {
            using (var bench = new Bench("2904601.tag"))
            {
                bench.Read();
                var vm = bench.ViewModel;
                // Out2 gets a power threshold of 180 while both boosts are on.
                vm.Signalisation.SelectedOut2First = Sel.PoutP;
                vm.Signalisation.Out2ValueFirst = "180";
                vm.Characteristic.StaticBoost = false;
                vm.Characteristic.DynamicBoost = false;
                // Turning both boosts off and leaving the screen shows the signal warning.
                vm.Characteristic.LeaveCommand.Execute(null);

                Assert.Equal(Bench.Pcl("TXT_SignalWarn"), vm.InfoMessage.Message);
                Assert.True(vm.InfoMessage.Visible);
                vm.InfoMessage.LeaveCommand.Execute(null);
                // Leaving the message screen lowers the threshold from 180 to 100 and hides the
                // message.
                Assert.Equal("100", vm.Signalisation.Out2ValueFirst);
                Assert.False(vm.InfoMessage.Visible);
            }
        }
    }
}
