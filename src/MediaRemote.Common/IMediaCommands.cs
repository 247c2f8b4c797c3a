/*
 * Declares a command contract: two queries that return strings, playlist operations that take a
 * file or list index as text, and parameterless playback and volume controls.
 */
namespace MediaRemote.Common
{
    public interface IMediaCommands
    {
        string TestConnection();
        string SearchForFile(string name);

        string GetPlaylist();
        void ClearPlaylist();

        void EnqueInPlaylist(string file);
        void EnqueInPlaylistAndPlay(string file);
        void ClearPlaylistAndPlay(string file);

        /// <summary>
        /// The list index is passed as a string, not a number.
        /// </summary>
        void PlayItem(string listIndex);

        void Pause();
        void Play();
        void StopClient();
        void Rewind();
        void Forward();
        void PreviousTrack();
        void NextTrack();
        void IncreaseVolume();
        void DecreaseVolume();
    }
}
