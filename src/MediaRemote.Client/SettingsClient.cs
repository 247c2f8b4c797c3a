/*
 * Holds the client's connection settings and stores them as XML in a file named by a relative
 * path, so it lands in the current working directory. Instance loads lazily from that file on
 * first use and is the object the settings form binds to. ModeLan and ModeBt setters keep the two
 * flags opposite, and Load falls back to a default-valued object when the file is missing or
 * unreadable.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace MediaRemote.Client
{
    /// <summary>
    /// XmlSerializer needs this type to be public with a parameterless constructor; its public
    /// read-write properties are what is written and read back.
    /// </summary>
    public class SettingsClient
    {
        private static string _configPath = "mediaRemoteSettings.xml";
        private static SettingsClient _instance;

        internal static SettingsClient Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Load returns either the object deserialized from the file or a fresh default
                    // one.
                    _instance = (SettingsClient)new SettingsClient().Load();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        private bool _modeLan = true;
        public bool ModeLan
        {
            get { return _modeLan; }
            set 
            { 
                _modeLan = value;
                // Setting either flag also sets the other to the opposite value; during
                // deserialization the later element, ModeBt, decides both.
                _modeBt = !value;
            }
        }

        private string _lanAddress = "ip address (192.168...)";
        public string LanAddress
        {
            get { return _lanAddress; }
            set { _lanAddress = value; }
        }

        private bool _modeBt = false;
        public bool ModeBt
        {
            get { return _modeBt; }
            set 
            { 
                _modeBt = value;
                _modeLan = !value;
            }
        }

        private string _btPort = "COM2";
        public string BtPort
        {
            get { return _btPort; }
            set { _btPort = value; }
        }

        public void Save()
        {
            // The placeholder hint is cleared before saving so it is not stored as an address;
            // only that exact text is replaced.
            if(_lanAddress == "ip address (192.168...)") _lanAddress = "";
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            // FileMode.Create replaces any existing file.
            using (FileStream s = new FileStream(_configPath, FileMode.Create))
            {
                serializer.Serialize(s, this);
            }
        }

        public object Load()
        {
            if (File.Exists(_configPath))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(this.GetType());
                    using (FileStream s = new FileStream(_configPath, FileMode.Open))
                    {
                        return serializer.Deserialize(s);
                    }
                }
                catch
                {
                    // A file that fails to deserialize is deleted so later loads start from
                    // defaults; if the delete throws, that exception escapes Load.
                    File.Delete(_configPath);
                }
            }
            // Creates a default-valued instance of the runtime type.
            return Activator.CreateInstance(this.GetType());
        }
    }
}
