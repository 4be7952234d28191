/*
 * Checks that StreamLog wraps each end of a loopback TCP connection, carries bytes both ways, and
 * logs the sent and received counts to the DLog file.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ixroto.Tests
{
    [Collection("DLog")]
    public class StreamLogTests
    {
        [Fact]
        public void PassesBytesBothWaysAndLogsTheirCount()
        {
            string path = Path.GetTempFileName();
            DLog.setup(path);
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            StreamLog server = new StreamLog(listener.AcceptSocket());
            StreamLog near = new StreamLog(client.Client);

            near.Write(new byte[] { 1, 2, 3 }, 0, 3);
            byte[] got = new byte[8];
            // The read asks for 8 bytes but gets the 3 that were sent; the log records 8, the size
            // asked for, not the count read.
            int count = server.Read(got, 0, 8);
            server.Write(new byte[] { 9 }, 0, 1);
            int back = near.Read(got, 0, 8);

            Assert.Equal(3, count);
            Assert.Equal(1, back);
            Assert.Equal(9, got[0]);
            string log = File.ReadAllText(path);
            // Both ends share one log file, so the sends from each side appear as separate lines.
            Assert.Contains("\tSended Bytes\t3", log);
            Assert.Contains("\tReceived Bytes\t8", log);
            Assert.Contains("\tSended Bytes\t1", log);
            client.Close();
            listener.Stop();
        }
    }
}
