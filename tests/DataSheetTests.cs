/*
 * Checks how the view model finds a product's data sheet: a URL in the user's language, an English
 * fallback, a message naming a product that has none, and a message when the server does not
 * answer. Each test instance points http_proxy and HTTP_PROXY at a local listener that serves the
 * "datasheets" folder beside the test binaries, and stops it on Dispose. The helper builds a
 * tagless Bench, starts a configuration for the part number, sets the language and awaits
 * ShowDataSheet, then hands the Bench to the test to dispose.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using Language = Quint4ConfiguratorPcl.ViewModel.SettingsViewModel.LangSelValue;

namespace Quint4Configurator.Tests
{
    /// <summary>
    /// ShowDataSheet against the download-center stand-in, reached through http_proxy.
    /// </summary>
    public class DataSheetTests : IDisposable
    {
        // The process's default proxy is read once, so one free port serves every test.
        private static readonly int Port = FreePort();
        private readonly DownloadCenter.Listener listener;

        public DataSheetTests()
        {
            // Both spellings are set because environment names are case-sensitive on some
            // platforms, and HTTP clients differ in which spelling they read.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + Port);
            // xUnit creates a new class instance for each test, so every test gets a fresh
            // listener on the same shared port, started here and stopped in Dispose.
            this.listener = new DownloadCenter.Listener(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datasheets"), Port);
            this.listener.Start();
        }

        public void Dispose()
        {
            this.listener.Stop();
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the operating system pick a free loopback port. The probe is
            // stopped at once, so the port is free when the listener takes it but is not reserved.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// The language is chosen on the settings screen.
        /// </summary>
        private static async Task<Bench> ShowDataSheet(string partNo, Language language, EventHandler urlChanged = null)
        {
            var bench = new Bench(Bench.NoTag);
            // The handler is attached before ShowDataSheet so a change raised during that call is
            // seen. Callers that pass no handler add null.
            bench.ViewModel.DataSheetUrlChanged += urlChanged;
            bench.NewConfiguration(partNo);
            bench.ViewModel.Settings.SelectedLanguage = language;
            await bench.ViewModel.ShowDataSheet();
            return bench;
        }

        [Fact]
        public async Task DataSheetInTheUsersLanguage()
        {
            bool raised = false;
            using (var bench = await ShowDataSheet("2904601", Language.GERMAN, (s, e) => raised = true))
            {
                // The German choice resolves to the de.pdf file under the product's folder on the
                // listener.
                Assert.Equal(this.listener.BaseUrl + "2904601/de.pdf", bench.ViewModel.DataSheetUrl);
                Assert.True(raised);
            }
        }

        [Fact]
        public async Task LanguageTheProductLacksFallsBackToEnglish()
        {
            using (var bench = await ShowDataSheet("2904622", Language.JAPANESE))
            {
                Assert.Equal(this.listener.BaseUrl + "2904622/en.pdf", bench.ViewModel.DataSheetUrl);
            }
        }

        [Fact]
        public async Task ProductWithoutDataSheetIsNamedInTheMessage()
        {
            using (var bench = await ShowDataSheet("2904600", Language.ENGLISH))
            {
                Assert.Null(bench.ViewModel.DataSheetUrl);
                Assert.Equal(string.Format(Bench.Pcl("TXS_DatasheetNotFound"), "2904600"), bench.ViewModel.Message);
            }
        }

        [Fact]
        public async Task ServerThatDoesNotAnswerIsReported()
        {
            // The listener is stopped before the request, so nothing answers on the proxy port.
            this.listener.Stop();
            using (var bench = await ShowDataSheet("2904601", Language.ENGLISH))
            {
                Assert.Null(bench.ViewModel.DataSheetUrl);
                Assert.Equal(Bench.Pcl("TXS_ServerNotAvailable"), bench.ViewModel.Message);
            }
        }
    }
}
