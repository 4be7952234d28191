/*
 * A NetworkStream over a socket that logs, through DLog with the current stack frame, the byte
 * count of each read and write.
 */
using System.Text;
using System.Net.Sockets;
using System.Net.Security;

namespace ixroto
{
    public class StreamLog : NetworkStream
    {
        public StreamLog(Socket socket) : base(socket) { }

        public override int Read(byte[] buffer, int offset, int size)
        {
            // The logged count is the requested size, not the bytes actually received.
            DLog.Write(new System.Diagnostics.StackFrame(0, true), "Received Bytes", size);
            return base.Read(buffer, offset, size);
        }

        public override void Write(byte[] buffer, int offset, int size)
        {
            base.Write(buffer, offset, size);
            DLog.Write(new System.Diagnostics.StackFrame(0, true), "Sended Bytes", size);
        }
    }
}
