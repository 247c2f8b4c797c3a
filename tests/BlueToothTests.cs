using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace MediaRemote.Client.Tests
{
    /// <summary>
    /// A pseudo-terminal stands for the Bluetooth serial port; the run loads stubs/ptyserial.so so that Mono may open it.
    /// </summary>
    public class BlueToothTests : IDisposable
    {
        /// <summary>
        /// These are open flags as Linux defines them. O_NOCTTY stops the terminal from becoming
        /// the test process's controlling terminal.
        /// </summary>
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;

        [DllImport("libc")]
        private static extern int posix_openpt(int flags);
        [DllImport("libc")]
        private static extern int grantpt(int fd);
        [DllImport("libc")]
        private static extern int unlockpt(int fd);
        [DllImport("libc")]
        private static extern IntPtr ptsname(int fd);
        [DllImport("libc")]
        private static extern int open(string path, int flags);
        [DllImport("libc")]
        private static extern int close(int fd);
        [DllImport("libc")]
        private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        private readonly int _master;
        private readonly string _portName;
        private readonly int _slave;
        private bool _answering;

        public BlueToothTests()
        {
            // grantpt and unlockpt must run before the slave side can be opened. ptsname gives its
            // path, which the client uses as the port name.
            _master = posix_openpt(O_RDWR | O_NOCTTY);
            grantpt(_master);
            unlockpt(_master);
            _portName = Marshal.PtrToStringAnsi(ptsname(_master));
            // Kept open so that the terminal lives on while the client closes and reopens the port.
            _slave = open(_portName, O_RDWR | O_NOCTTY);
        }

        public void Dispose()
        {
            close(_slave);
            // An answering thread closes the terminal itself once no one has the port open, so that its number
            // isn't taken by another file while the thread still reads and writes it.
            if (!_answering) close(_master);
        }

        /// <summary>
        /// Stands for the service at the other end of the link: answers OK to TestConnection and an empty
        /// data set to any other line, until the terminal is closed.
        /// </summary>
        private void AnswerEachLine()
        {
            byte[] buffer = new byte[256];
            string pending = "";
            int count;
            // read gives zero or less once no one holds the other side open, and that ends the
            // loop.
            while ((count = (int)read(_master, buffer, (IntPtr)buffer.Length)) > 0)
            {
                pending += Encoding.UTF8.GetString(buffer, 0, count);
                int end;
                // One read may carry part of a line or several lines. Only complete lines are
                // answered, and the rest waits in pending.
                while ((end = pending.IndexOf('\n')) >= 0)
                {
                    // A trailing carriage return is dropped so that a CRLF line ending still
                    // matches "TestConnection".
                    string line = pending.Substring(0, end).TrimEnd('\r');
                    pending = pending.Substring(end + 1);
                    byte[] answer = Encoding.UTF8.GetBytes(line == "TestConnection" ? "OK\n" : "<NewDataSet />\n");
                    write(_master, answer, (IntPtr)answer.Length);
                }
            }
            close(_master);
        }

        [Fact]
        public void StartClientOverTheSerialPortAndASecondCommandGoesThrough()
        {
            // This is set before the thread starts so Dispose leaves closing the master to the
            // thread.
            _answering = true;
            Task.Run(() => AnswerEachLine());
            BlueToothClient client = new BlueToothClient();

            // StartClient sends TestConnection, and GetPlaylist then reopens the port, so passing
            // shows a closed port can be reopened and used.
            Assert.True(client.StartClient(_portName));
            Assert.Equal("<NewDataSet />", client.GetPlaylist());
        }

        [Fact]
        public void WhenNothingAnswersAQueryGivesConnectionLostAndStartClientFalse()
        {
            BlueToothClient client = new BlueToothClient();

            // Nothing reads the master, so the 2000 ms read timeout runs out. TestConnection gets
            // the connection-lost answer and StartClient returns false.
            Assert.False(client.StartClient(_portName));
            Assert.Contains("Bluetooth connection lost", client.GetPlaylist());
        }
    }
}
