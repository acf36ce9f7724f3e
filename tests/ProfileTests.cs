/*
 * Round-trips profiles, logs and memory dumps through the file system. The first test reads a tag,
 * edits the voltage, pushes it into the model, sets WriteNfcData, saves a .psq4 file, then opens
 * it in a fresh tagless Bench and compares parameter values in two address windows. The second
 * loads truncated XML and expects an error message and a red light rather than an exception. The
 * third writes one log and one dump into a chosen folder. Every test removes its files in finally.
 */
using System;
using System.IO;
using System.Linq;
using Quint4Configurator.Model;
using Xunit;

namespace Quint4Configurator.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void SavedProfileOpensWithTheSameValues()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own file
            // name.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".psq4");
            try
            {
                NfcDataEntry[] saved;
                using (var bench = new Bench("2904601.tag"))
                {
                    bench.ViewModel.Read();
                    bench.ViewModel.OutputVoltage.OutputVoltageNFC = "27.00";
                    // This call moves the 27.00 edit into the Configurator before the save;
                    // without it the profile would hold the tag's 25.50.
                    bench.ViewModel.CopyFromViewModelToModel();
                    // mnuSaveAs_Click
                    bench.ViewModel.Configurator.SetBoolValue(Parameters.WriteNfcData, true);
                    bench.Util.SaveProfile(file, bench.ViewModel.DeviceData.PartNumber, bench.Configurator);
                    // The values are captured while the first Bench is still open, for comparison
                    // after it is disposed.
                    saved = bench.Configurator.ActualData;
                }

                // No value beginning with Checksum may be written, which matches the Checksum
                // exclusion in the comparison below.
                Assert.DoesNotContain(">Checksum", File.ReadAllText(file));
                using (var bench = new Bench(Bench.NoTag))
                {
                    // mnuLoad_Click
                    bench.Util.LoadProfile(file, bench.Configurator);
                    bench.ViewModel.CopyFromModelToViewModel();

                    var opened = bench.Configurator.ActualData;
                    // The compared indices skip Checksum and keep addresses 264 to 363 and 448 to
                    // 479, because both bounds are exclusive: address 264 is compared and 263 is
                    // not. Entries are matched by index, so both arrays must list parameters in
                    // the same order.
                    var inRange = Enumerable.Range(0, saved.Length).Where(i => saved[i].Name != "Checksum"
                        && ((saved[i].Address > 263 && saved[i].Address < 364) || (saved[i].Address > 447 && saved[i].Address < 480))).ToList();
                    // This check keeps the Assert.All below from passing on an empty set.
                    Assert.NotEmpty(inRange);
                    Assert.All(inRange, i => Assert.Equal(saved[i].Value, opened[i].Value));
                    Assert.Equal("27.00", bench.ViewModel.OutputVoltage.OutputVoltageNFC);
                    // The part number can only come from the profile, since this Bench has no tag.
                    Assert.Equal("2904601", bench.ViewModel.DeviceData.PartNumber);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OpeningANonProfileFileShowsTheReadProfileError()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<Parameters><Parameter><Parameter_Name>VoutDrop</Parameter_Name><Parameter_Value>x</Parameter_Value>");
                using (var bench = new Bench(Bench.NoTag))
                {
                    // LoadProfile is called outside Assert.Throws, so the bad file must surface as
                    // Message and a red light, not as an exception.
                    bench.Util.LoadProfile(file, bench.Configurator);

                    Assert.Equal(Bench.Text(typeof(Util), "Quint4Configurator.Properties.Resources", "TX_ErrReadProfile"), bench.ViewModel.Message);
                    Assert.Equal(TrafficLight.Red, bench.ViewModel.TrafficLights);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LogAndMemoryDumpAreWrittenToTheChosenDataFolder()
        {
            // The folder has a unique name and is deleted recursively in finally, along with
            // whatever the save wrote.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var bench = new Bench("2904601.tag"))
                {
                    bench.Read();
                    // the settings screen
                    bench.ViewModel.Settings.Path = folder;
                    bench.ViewModel.Settings.WriteDump = true;
                    bench.Util.SaveLogFile(bench.ViewModel.WriteMemDump, bench.ViewModel);
                }

                // Single fails on zero or several matches, so exactly one log and one dump must be
                // written.
                var log = Directory.GetFiles(folder, "*.log").Single();
                var mem = Directory.GetFiles(folder, "*.mem").Single();
                // The name is the device description read from the tag with "/" turned into "-",
                // then the part number and an underscore.
                Assert.StartsWith("QUINT4-PS-1AC-24DC-10-2904601_", Path.GetFileName(log));
                Assert.Contains(File.ReadAllLines(log), l => l.Contains("LINE1"));
                var dump = File.ReadAllLines(mem);
                // Exactly 128 lines are expected, each holding four space-separated hex bytes, as
                // the line at index 0x51 shows.
                Assert.Equal(128, dump.Length);
                Assert.Equal("14 02 40 41", dump[0x51]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
