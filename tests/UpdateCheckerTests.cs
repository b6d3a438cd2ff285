/*
 * Serves a version page from an HttpListener on a free loopback port and points UpdateChecker at
 * it through the VERSION_EXPLORER_UPDATE_URL environment variable. A background thread answers
 * every request with the current text of page, so each test sets page before calling
 * IsUpdateAvailable. Dispose closes the listener and clears the variable.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using App;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The update check against a version page served on this machine.
    /// </summary>
    public class UpdateCheckerTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string address;
        private string page;

        public UpdateCheckerTests()
        {
            // Port 0 lets the system choose a free port; the TcpListener is stopped at once so
            // HttpListener can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("VERSION_EXPLORER_UPDATE_URL", address + "version.html");
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    // page is read anew for each request, so changing it between calls changes the
                    // next answer.
                    byte[] body = Encoding.UTF8.GetBytes(page);
                    context.Response.ContentType = "text/html; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public void Dispose()
        {
            listener.Close();
            Environment.SetEnvironmentVariable("VERSION_EXPLORER_UPDATE_URL", null);
        }

        [Fact]
        public void ADifferentVersionOnThePageIsAnUpdate()
        {
            page = "<html><body>\n  1.0.0.1\n</body></html>";
            Assert.True(UpdateChecker.IsUpdateAvailable());
        }

        [Fact]
        public void TheSameVersionAPageWithoutMarkersOrNoServerAreNoUpdate()
        {
            page = "<html><body>1.0.0.0</body></html>";
            Assert.False(UpdateChecker.IsUpdateAvailable());
            // Wrapped in a p element the same newer version is expected not to be found.
            page = "<html><body><p>1.0.0.1</p></body></html>";
            Assert.False(UpdateChecker.IsUpdateAvailable());
            // With the listener stopped the request fails, and the check is expected to answer
            // false rather than throw.
            listener.Stop();
            Assert.False(UpdateChecker.IsUpdateAvailable());
        }
    }
}
