/*
 * Starts the client with the settings form as its main window.
 */
using System;
using System.Windows.Forms;

namespace MediaRemote.Client
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SettingsForm());
        }
    }
}
