/*
 * Pairs an audio clip with its record time.
 */
using UnityEngine;

namespace Sound
{
    public class AudioClipRecordData
    {
        public AudioClip audioClip;
        public float recordTime;

        /// <summary>
        /// The finalizer only drops the clip reference.
        /// </summary>
        ~AudioClipRecordData()
        {
            audioClip = null;
        }
    }
}
