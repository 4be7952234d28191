/*
 * Checks that IrcPingThread, given a connected client, sends PING with the server name through its
 * delegate after about ten seconds, and that its thread ends after Dispose.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace ixroto.Tests
{
    [Collection("DLog")]
    public class IrcPingThreadTests
    {
        [Fact]
        public void PingsThroughTheDelegateAfterTenSecondsUntilDisposed()
        {
            DLog.setup(Path.GetTempFileName());
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint so
            // the client can connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            string sent = null;
            ManualResetEvent pinged = new ManualResetEvent(false);
            DateTime start = DateTime.Now;

            IrcPingThread ping = new IrcPingThread(message => { sent = message; pinged.Set(); return true; }, client, null, "irc.local");

            Assert.True(pinged.WaitOne(15000));
            Assert.InRange((DateTime.Now - start).TotalSeconds, 9, 15);
            Assert.Equal("PING :irc.local", sent);
            ping.Dispose();
            // The private pingThread field is read by reflection to confirm that the thread stops
            // within five seconds.
            Thread thread = (Thread)typeof(IrcPingThread).GetField("pingThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ping);
            Assert.True(thread.Join(5000));
            client.Close();
            listener.Stop();
        }
    }
}
