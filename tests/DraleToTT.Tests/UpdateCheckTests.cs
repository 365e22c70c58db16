/*
 * Tests the update check against a local HttpListener and against version lists passed as text.
 * GetUpdateString runs on a pool thread and must return the served body, or an empty string once
 * the server is gone. doUpdate takes a JSON list, and for a version above the assembly's it opens
 * the update window, which a WinForms timer reads and then closes.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DraleTo.TT.Properties;
using Xunit;

namespace DraleTo.TT.Tests
{
    public class UpdateCheckTests
    {
        static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port; stopping the listener releases
            // that number for the HttpListener prefix.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string Fetch(string url)
        {
            return Task.Run(() => UpdateSoftwareCheck.GetUpdateString(url)).Result;
        }

        [Fact]
        public void GetUpdateStringReturnsWhatTheServerAnswersOrNothing()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/tt/update.txt";
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(url.Replace("tt/update.txt", ""));
                server.Start();
                Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    // The server echoes the requested path and user agent, so one assertion checks
                    // both of what GetUpdateString sent.
                    byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath + " " + context.Request.UserAgent);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                Assert.StartsWith("/tt/update.txt DraleToTT_check_main_/", Fetch(url));
            }
            // The listener is disposed here, so nothing answers and the fetch yields an empty
            // string.
            Assert.Equal("", Fetch(url));
        }

        [Fact]
        public void DoUpdateIsTrueForAListWithNoNewerVersionAndFalseForOtherText()
        {
            string current = typeof(UpdateSoftwareCheck).Assembly.GetName().Version.ToString();
            Assert.True(UpdateSoftwareCheck.doUpdate(false, "[{\"Version\":\"" + current + "\",\"ReleaseNotes\":\"same\"}]"));
            Assert.False(UpdateSoftwareCheck.doUpdate(false, "<html>Not found</html>"));
        }

        [Fact]
        public void ANewerVersionOpensTheWindowWithItsVersionAndNotesAndIsRemembered()
        {
            string shown = null;
            // doUpdate returns only after the window closes, so the timer polls every 100 ms,
            // reads the labels and closes it.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form window = Application.OpenForms.OfType<UpdateSoftwareCheck>().FirstOrDefault();
                if (window == null) return;
                timer.Stop();
                shown = Tracker.Get<Label>(window, "labelNewVersionText").Text + "|" + Tracker.Get<Label>(window, "labelVersion").Text + "|" + Tracker.Get<TextBox>(window, "textBoxReleaseNotes").Text;
                window.Close();
            };
            timer.Start();
            // Cleared first so the assertion below shows doUpdate set it.
            Settings.Default.NewVersionAvailable = false;
            Assert.True(UpdateSoftwareCheck.doUpdate(false, "[{\"Version\":\"99.0.0.0\",\"ReleaseNotes\":\"Faster ticks\"}]"));
            Assert.Equal("A new version of TinyTracker is available for download|99.0.0.0|Faster ticks", shown);
            Assert.True(Settings.Default.NewVersionAvailable);
            Settings.Default.Reload();
            timer.Dispose();
        }
    }
}
