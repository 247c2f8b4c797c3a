using System;
using System.Net.Sockets;
using System.IO;
using MediaRemote.Common;

namespace MediaRemote.Client
{
    /// <summary>
    /// Clase concreta para el manejo de cliente LAN, hereda _BaseClient_ que implementa el comportamiento del cliente remoto.
    /// </summary>
    internal class LanClient : BaseClient
    {
        /// <summary>
        /// This port is fixed, and the LAN tests listen on 6541 as well.
        /// </summary>
        private int _port = 6541;
        private TcpClient _socketForServer;
        private string _host;

        #region Impementacion del media remote

        /// <summary>
        /// param is the host name or address. Because each command connects anew, this only stores
        /// the host and tries one TestConnection round trip.
        /// </summary>
        public override bool StartClient(object param)
        {
            _host = param.ToString();
            try
            {
                //Usando el TestConnection probamos el socket antes de continuar, sabremos si el Service está siendo ejecutado o no. Porque como activador
                //del socket el cliente por ahora es el encargado, el Service NO está aceptando connections.
                return (this.TestConnection() == Constants.TEST_RESPONSE);
            }
            catch
            {
                // A refused connection from GetNetworkStream lands here, is logged and gives false
                // instead of an exception.
                Console.WriteLine("Failed to connect to server at {0}:{1}", _host, _port);
                return false;
            }
        }

        public override void StopClient()
        {
            _socketForServer.Close();
        }

        /// <summary>
        /// Obtiene el stream e inicializa/reinicializa el socket que se usará para la comunicación.
        /// </summary>
        /// <returns>El stream de red para usar como canal de comunicación.</returns>
        protected override Stream GetNetworkStream()
        {
            // Every command gets a new TcpClient, and StopClient closes only the latest one.
            _socketForServer = new TcpClient(_host, _port);
            return _socketForServer.GetStream();
        }

        #endregion
    }
}
