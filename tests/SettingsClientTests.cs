/*
 * Checks that SettingsClient.Save and Load round-trip through mediaRemoteSettings.xml, and that
 * Load recovers from a damaged file. Dispose deletes the file after each test.
 */
using System;
using System.IO;
using Xunit;

namespace MediaRemote.Client.Tests
{
    public class SettingsClientTests : IDisposable
    {
        private const string SettingsFile = "mediaRemoteSettings.xml";

        public void Dispose()
        {
            File.Delete(SettingsFile);
        }

        [Fact]
        public void SaveWritesWhatLoadReadsBackWithThePlaceholderAddressEmpty()
        {
            SettingsClient settings = new SettingsClient();
            settings.ModeBt = true;
            settings.BtPort = "/dev/pts/9";
            settings.Save();

            // Load returns the settings as an object, which is cast back here.
            SettingsClient loaded = (SettingsClient)new SettingsClient().Load();
            Assert.True(loaded.ModeBt);
            Assert.False(loaded.ModeLan);
            Assert.Equal("/dev/pts/9", loaded.BtPort);
            // The default address is a placeholder text, as the next test shows, yet it reads back
            // empty after a round trip.
            Assert.Equal("", loaded.LanAddress);
        }

        [Fact]
        public void LoadDeletesADamagedFileAndGivesTheDefaults()
        {
            // An unclosed element can't be parsed, so Load is expected to delete the file and
            // return defaults, with ModeLan on.
            File.WriteAllText(SettingsFile, "<SettingsClient><ModeLan>");

            SettingsClient loaded = (SettingsClient)new SettingsClient().Load();
            Assert.False(File.Exists(SettingsFile));
            Assert.True(loaded.ModeLan);
            Assert.Equal("ip address (192.168...)", loaded.LanAddress);
        }
    }
}
