using MediaRemote.Common;

namespace MediaRemote.Client
{
    /// <summary>
    /// Punto de comunicación con el servicio MediaRemote; usa una única instancia, no es thread-safe.
    /// </summary>
    internal class Communicator
    {
        static IMediaCommands _activeRemote = null;
        /// <summary>
        /// Stays null until a connection test in SettingsForm succeeds, so callers must handle
        /// null.
        /// </summary>
        public static IMediaCommands ActiveRemote
        {
            get { return Communicator._activeRemote; }
            set { Communicator._activeRemote = value; }
        }
    }
}
