/*
 * Holds audio state as mutable static fields shared process-wide, so any assignment affects every
 * reader.
 */
using UnityEngine;

namespace GlobalValues
{
    public class AudioValues
    {
        public static bool IsAudioMute;

        public static string AUDIO_SND_CLICK = "audioClick";
        /// <summary>
        /// Stays null until other code assigns it, so readers must check before use.
        /// </summary>
        public static GameObject AudioPlayerObj = null;

        public static int AUDIO_BGM_INDEX = 0;
        public static int AUDIO_SND_INDEX1 = 1;
        public static int AUDIO_SND_INDEX2 = 2;
        public static int AUDIO_SND_INDEX3 = 3;
        public static float BGM_FEVER_PITCH = 1.5f;
    }
}
