using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.IO;
using MediaRemote.Common;

namespace MediaRemote.Client
{
    /// <summary>
    /// Clase concreta para el manejo de cliente Bluetooth, hereda _BaseClient_ que implementa el comportamiento del cliente remoto.
    /// </summary>
    internal class BlueToothClient : BaseClient
    {
        private SerialPort _serialPort;

        /// <summary>
        /// param is the port name, such as "COM2" or a pseudo-terminal path. The port is opened by
        /// the TestConnection call. A read failure there gives the connection-lost answer, so the
        /// result is false.
        /// </summary>
        public override bool StartClient(object param)
        {
            //Inicializa el puerto especificado a los valores que ya supongo son necesarios para comunicar con serial o bluetooth. Deja el puerto cerrado.
            _serialPort = new SerialPort(param.ToString());
            _serialPort.DtrEnable = true;
            _serialPort.RtsEnable = true;
            // The 2000 ms timeouts limit how long a query waits when nothing answers. After that
            // the query gets the connection-lost answer.
            _serialPort.ReadTimeout = 2000;
            _serialPort.WriteTimeout = 2000;
            try
            {
                return this.TestConnection() == Constants.TEST_RESPONSE;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override void StopClient()
        {
            _serialPort.Close();
        }

        /// <summary>
        /// Obtiene el stream e inicializa/reinicializa el puerto que se usará para la comunicación.
        /// </summary>
        /// <returns>El stream de red para usar con el puerto serie como canal de comunicación.</returns>
        protected override Stream GetNetworkStream()
        {
            // The port is closed first so Open never finds it already open. Open on an open
            // SerialPort throws.
            _serialPort.Close();
            _serialPort.Open();
            return _serialPort.BaseStream;
        }
    }
}
