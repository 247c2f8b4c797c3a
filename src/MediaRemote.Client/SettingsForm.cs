/*
 * Lets the user pick LAN or Bluetooth serial and enter a host or port, with every control bound
 * two-way to SettingsClient.Instance. The button tries to connect with the chosen client, and only
 * on success installs it as Communicator.ActiveRemote, saves the settings and closes with
 * DialogResult.Yes.
 */
using System;
using System.Windows.Forms;

namespace MediaRemote.Client
{
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();

            // Each label and text box is enabled only while its own radio button is checked, so
            // just the selected mode's input can be edited.
            this.label1.DataBindings.Add("Enabled", radioButton1, "Checked");
            this.textBox1.DataBindings.Add("Enabled", radioButton1, "Checked");
            this.label2.DataBindings.Add("Enabled", radioButton2, "Checked");
            this.textBox2.DataBindings.Add("Enabled", radioButton2, "Checked");

            // Bound to the shared settings object; because the ModeLan and ModeBt setters flip
            // each other, checking one radio button updates both flags.
            this.radioButton1.DataBindings.Add("Checked", SettingsClient.Instance, "ModeLan");
            this.textBox1.DataBindings.Add("Text", SettingsClient.Instance, "LanAddress");
            this.radioButton2.DataBindings.Add("Checked", SettingsClient.Instance, "ModeBt");
            this.textBox2.DataBindings.Add("Text", SettingsClient.Instance, "BtPort");
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The test runs on the UI thread and blocks it; disabling the button prevents a second
            // connection attempt being queued meanwhile.
            this.button1.Enabled = false;
            ApplySettingsAndTest();
            this.button1.Enabled = true;
        }

        public void ApplySettingsAndTest()
        {
            BaseClient newClient = null;
            string param = null;
            string errorMess = null;
            // Reads the controls directly rather than the settings object: LAN uses textBox1 as
            // host, anything else uses textBox2 as the serial port name.
            if (radioButton1.Checked)
            {
                newClient = new LanClient();
                param = textBox1.Text;
                errorMess = string.Format("Couldn't establish connection to specified address [{0}]", textBox1.Text);
            }
            else
            {
                newClient = new BlueToothClient();
                param = textBox2.Text;
                errorMess = string.Format("Couldn't establish connection by using port [{0}] for Bluetooth serial connection", textBox2.Text);
            }

            if (!newClient.StartClient(param))
            {
                // On failure neither ActiveRemote nor the saved file changes, and the form stays
                // open.
                MessageBox.Show(errorMess, "Can't connect");
            }
            else
            {
                Communicator.ActiveRemote = newClient;
                // Pushes values still being edited in bound controls into the settings object so
                // Save writes what the user sees.
                this.BindingContext[SettingsClient.Instance].EndCurrentEdit();
                SettingsClient.Instance.Save();
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }
    }
}
