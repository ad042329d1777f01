// Stand-in for Dark Tonic's DarkTonic.MasterAudio.MasterAudio (not rebuilt): plays nothing, records the sounds asked for.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// Sound effect and playlist entry points; PlayedSounds lists each sound group asked for, in order.
    /// </summary>
    public class MasterAudio : MonoBehaviour
    {
        public static readonly List<string> PlayedSounds = new List<string>();

        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f)
        {
            PlayedSounds.Add(sType);
            return true;
        }

        public static void PlaySound(string sType, float volumePercentage = 1f)
        {
            PlayedSounds.Add(sType);
        }

        public static void PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f)
        {
            PlayedSounds.Add(sType);
        }

        public static void StopAllPlaylists()
        {
            foreach (PlaylistController controller in FindObjectsOfType<PlaylistController>())
            {
                controller.StopPlaylist();
            }
        }
    }
}
