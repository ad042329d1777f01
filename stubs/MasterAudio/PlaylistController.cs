// Stand-in for Dark Tonic's DarkTonic.MasterAudio.PlaylistController (not rebuilt): keeps which playlist plays, paused or not, and its volume; plays nothing.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// A music playlist player, found by its object's name (made, kept across scenes, when missing).
    /// </summary>
    public class PlaylistController : MonoBehaviour
    {
        public float PlaylistVolume { get; set; } = 1f;
        public string CurrentPlaylistName { get; private set; }
        public bool IsPaused { get; private set; }

        public static PlaylistController InstanceByName(string playlistControllerName, bool errorIfNotFound = true)
        {
            foreach (PlaylistController controller in FindObjectsOfType<PlaylistController>())
            {
                if (controller.name == playlistControllerName)
                {
                    return controller;
                }
            }
            GameObject go = new GameObject(playlistControllerName);
            DontDestroyOnLoad(go);
            return go.AddComponent<PlaylistController>();
        }

        public void StartPlaylist(string playlistName)
        {
            CurrentPlaylistName = playlistName;
            IsPaused = false;
        }

        public void PausePlaylist()
        {
            IsPaused = true;
        }

        public void UnpausePlaylist()
        {
            IsPaused = false;
        }

        public void StopPlaylist()
        {
            CurrentPlaylistName = null;
            IsPaused = false;
        }
    }
}
