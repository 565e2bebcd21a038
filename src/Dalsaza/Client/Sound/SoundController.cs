using Dalsaza.Helper.Singleton;
using UnityEngine;

namespace Dalsaza.Client.Sound
{
    /// <summary>
    /// Plays clips by index; with no audio device here, it logs the clip played.
    /// </summary>
    public class SoundController : Singleton<SoundController>
    {
        public string[] clips;

        public void Play(int _index)
        {
            Debug.Log("Sound: " + clips[_index]);
        }
    }
}
