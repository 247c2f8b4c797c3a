/*
 * Sends each media command as one text line, the command name followed by every parameter prefixed
 * with Constants.SPLIT_CHAR, over a stream the subclass supplies, then reads one reply line if the
 * command expects one. Every IMediaCommands member is a single call into executeCommand, and only
 * TestConnection, SearchForFile and GetPlaylist ask for a reply. A new stream is requested from
 * GetNetworkStream for every command and closed afterwards, so subclasses must be able to create
 * or reopen their channel on each call. On streams that are not a NetworkStream, a failed read
 * becomes a fixed XML reply instead of an exception.
 */
using System.Net.Sockets;
using System.IO;
using System.Text;
using MediaRemote.Common;

namespace MediaRemote.Client
{
    /// <summary>
    /// Clase base abstracta que implementa la interfaz del cliente receptor de remoto multimedia.
    /// </summary>
    internal abstract class BaseClient : IMediaCommands
    {
        #region Impementacion del media remote

        public abstract bool StartClient(object param);

        public abstract void StopClient();

        /// <summary>
        /// Obtiene e inicializa/reinicializa la subclase de Stream que se usará para la comunicación.
        /// </summary>
        /// <returns>La subclase de Stream inicializada que se usará para la comunicación.</returns>
        protected abstract Stream GetNetworkStream();

        /// <summary>
        /// Overload for commands without arguments; the empty array leaves the loop with nothing to
        /// append, so the line sent is the bare name.
        /// </summary>
        private string executeCommand(bool returns, string name)
        {
            return executeCommand(returns, name, new object[] { });
        }

        /// <summary>
        /// The caller owns no stream here: it is obtained, used for exactly one request and reply,
        /// and closed before returning.
        /// </summary>
        private string executeCommand(bool returns, string name, params object[] parameters)
        {
            Stream stream = GetNetworkStream();
            StreamReader reader = new StreamReader(stream);
            StreamWriter writer = new StreamWriter(stream);
            try
            {
                StringBuilder command = new StringBuilder();
                command.Append(name);
                foreach (object p in parameters)
                {
                    // Example: name "SearchForFile" with parameter "song" yields "SearchForFile" +
                    // SPLIT_CHAR + "song"; a null parameter adds only the separator, since the
                    // format writes null as empty text.
                    command.AppendFormat("{0}{1}", Constants.SPLIT_CHAR, p);
                }

                writer.WriteLine(command.ToString());
                // Flush is needed so the line actually leaves the writer's buffer; without it
                // ReadLine would wait for a reply to a command never sent.
                writer.Flush();

                if (returns)
                {
                    string result = null;

                    // Only non-network streams, such as the serial port stream of BlueToothClient,
                    // get the fallback; read errors on a NetworkStream reach the caller.
                    if (!(stream is NetworkStream))
                    {
                        try
                        {
                            result = reader.ReadLine();
                        }
                        //Manejo para evitar que si se reinicia el compu server, devuelva excepción y de que muchas excepciones dejen inusable el cliente+server
                        catch
                        {
                            // The substitute is shaped like a NewDataSet document with one Table1
                            // row whose Name reports the lost connection, so callers receive data
                            // rather than an exception.
                            result = "<NewDataSet><Table1><Name>Bluetooth connection lost</Name><Value></Value></Table1></NewDataSet>";
                        }
                    }
                    else result = reader.ReadLine();

                    // ReadLine gives null if the other side closed the stream before sending a
                    // line.
                    return result;
                }
                else return null;
            }
            finally
            {
                // Runs even when writing or reading throws, so each command ends with its stream
                // closed.
                stream.Close();
            }
        }

        #region IMediaCommands Members

        public string TestConnection()
        {
            return executeCommand(true, "TestConnection");
        }

        public string SearchForFile(string name)
        {
            return executeCommand(true, "SearchForFile", name);
        }

        public string GetPlaylist()
        {
            return executeCommand(true, "GetPlaylist");
        }

        public void ClearPlaylist()
        {
            // Commands without a reply return right after flushing, so the caller gets no
            // confirmation that the server acted.
            executeCommand(false, "ClearPlaylist");
        }

        public void EnqueInPlaylist(string file)
        {
            executeCommand(false, "EnqueInPlaylist", file);
        }

        public void EnqueInPlaylistAndPlay(string file)
        {
            executeCommand(false, "EnqueInPlaylistAndPlay", file);
        }

        public void ClearPlaylistAndPlay(string file)
        {
            executeCommand(false, "ClearPlaylistAndPlay", file);
        }

        public void PlayItem(string listIndex)
        {
            executeCommand(false, "PlayItem", listIndex);
        }

        public void Pause()
        {
            executeCommand(false, "Pause");
        }

        public void Play()
        {
            executeCommand(false, "Play");
        }

        public void Stop()
        {
            executeCommand(false, "Stop");
        }

        public void Rewind()
        {
            executeCommand(false, "Rewind");
        }

        public void Forward()
        {
            executeCommand(false, "Forward");
        }

        public void PreviousTrack()
        {
            executeCommand(false, "PreviousTrack");
        }

        public void NextTrack()
        {
            executeCommand(false, "NextTrack");
        }

        public void IncreaseVolume()
        {
            executeCommand(false, "IncreaseVolume");
        }

        public void DecreaseVolume()
        {
            executeCommand(false, "DecreaseVolume");
        }

        #endregion
        #endregion
    }
}
