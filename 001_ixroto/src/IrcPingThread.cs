/*
 * Keeps an IRC connection alive from a background thread that sends a PING naming the server every
 * ten seconds through the supplied send delegate. The thread starts in the constructor and runs
 * until the TcpClient reports it is disconnected, a send raises IOException, or Dispose aborts it.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Diagnostics;
using ixroto.log;

namespace ixroto
{
    public class IrcPingThread : IDisposable
    {
        private Thread pingThread;
        private TcpClient tcpClient;
        private StreamWriter writer;
        private string serverName;
        private returnDelegate<bool, String> sendMessage;

        public IrcPingThread(returnDelegate<bool, String> sendMessage, TcpClient tcpClient, StreamWriter writer, string serverName)
        {
            this.sendMessage = sendMessage;
            this.serverName = serverName;
            this.tcpClient = tcpClient;
            this.writer = writer;

            pingThread = new Thread(PingThreadStart);
            pingThread.Name = "pingThread";
            // As a background thread it does not keep the process alive at exit.
            pingThread.IsBackground = true;
            pingThread.Start();

            DLog.Write(new StackFrame(0, true),"pingThreadStart");
        }

        /// <summary>
        /// Connected is checked before each 10-second sleep, so the first ping comes 10 seconds
        /// after start, and a link that drops during a sleep still gets one more send attempt.
        /// </summary>
        private void PingThreadStart()
        {

            while (tcpClient.Connected)
            {
                Thread.Sleep(10000);

                try
                {
                    Ping(serverName);
                }

                catch (IOException)
                {
                    break;
                }
            }

            DLog.Write(new StackFrame(0, true));
        }

        public void Ping(string serverName)
        {
            DLog.Write(new StackFrame(0, true), "pinging");
            sendMessage("PING :" + serverName);
        }

        #region IDisposable Members

        public void Dispose()
        {
            DLog.Write(new StackFrame(0, true), "PingThreadDispose");
            this.pingThread.Abort();
        }

        #endregion
    }
}
