using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// LanClient's port 6541 is fixed: the tests that listen on it take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaRemote.Client.Tests
{
    public class LanTests : IDisposable
    {
        private TcpListener _listener;
        /// <summary>
        /// Accepted connections are kept here so they stay open until Dispose closes them.
        /// </summary>
        private readonly List<TcpClient> _connections = new List<TcpClient>();

        public void Dispose()
        {
            _connections.ForEach(c => c.Close());
            if (_listener != null) _listener.Stop();
            // The settings test saves to this file in the working directory; deleting it keeps its
            // contents out of other tests.
            File.Delete("mediaRemoteSettings.xml");
        }

        /// <summary>
        /// Stands for the service on 127.0.0.1:6541: takes one connection, reads its line and, unless answer is null,
        /// answers it. The connection stays open until the test ends, so a client that waits for an answer would hang.
        /// </summary>
        private Task<string> ServeOnce(string answer)
        {
            // The listener is made only on the first call, so later ServeOnce calls in the same
            // test share it and each accepts the next connection.
            if (_listener == null)
            {
                _listener = new TcpListener(IPAddress.Loopback, 6541);
                // ReuseAddress lets this listener bind 6541 again right after an earlier test
                // stopped its own listener on that port.
                _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                _listener.Start();
            }
            // Accepting runs on a pool thread so the test can go on and make the client connect.
            return Task.Run(() =>
            {
                TcpClient connection = _listener.AcceptTcpClient();
                _connections.Add(connection);
                // Only the first line of the connection is read.
                string line = new StreamReader(connection.GetStream()).ReadLine();
                if (answer != null)
                {
                    StreamWriter writer = new StreamWriter(connection.GetStream());
                    writer.WriteLine(answer);
                    writer.Flush();
                }
                return line;
            });
        }

        [Fact]
        public async Task TestAndSaveSettingsOverLanSetsTheRemoteAndSaves()
        {
            Task<string> served = ServeOnce("OK");
            // A fresh instance keeps settings from earlier tests out of this one.
            SettingsClient.Instance = new SettingsClient();
            SettingsClient.Instance.LanAddress = "127.0.0.1";

            using (SettingsForm form = new SettingsForm())
            {
                form.ApplySettingsAndTest();
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }

            Assert.Equal("TestConnection", await served);
            Assert.IsType<LanClient>(Communicator.ActiveRemote);
            Assert.Contains("<LanAddress>127.0.0.1</LanAddress>", File.ReadAllText("mediaRemoteSettings.xml"));
        }

        [Fact]
        public void StartClientGivesFalseWhenNothingListens()
        {
            // No ServeOnce call is made here, so nothing accepts the connection.
            Assert.False(new LanClient().StartClient("127.0.0.1"));
        }

        [Fact]
        public async Task CommandsGoOutAsOneLineAndOnlyQueriesWaitForTheAnswer()
        {
            LanClient client = new LanClient();
            // The first connection is answered OK, which StartClient needs in order to give true.
            Task<string> served = ServeOnce("OK");
            Assert.True(client.StartClient("127.0.0.1"));

            // Each ServeOnce accepts a new connection, so this passes only if every command
            // connects afresh.
            served = ServeOnce("<NewDataSet />");
            Assert.Equal("<NewDataSet />", client.SearchForFile("song a"));
            // A query goes out as the command name, a question mark and the argument, all on one
            // line.
            Assert.Equal("SearchForFile?song a", await served);

            // With a null answer nothing is written back, so EnqueInPlaylist finishes only if it
            // doesn't wait for a reply.
            served = ServeOnce(null);
            Task enqueued = Task.Run(() => client.EnqueInPlaylist("/music/a.mp3"));
            // Racing against a 5-second delay turns a hang into a failed assertion instead of a
            // stuck test.
            Assert.Same(enqueued, await Task.WhenAny(enqueued, Task.Delay(5000)));
            Assert.Equal("EnqueInPlaylist?/music/a.mp3", await served);
        }
    }
}
