using UnityEngine;

namespace WelsaNo
{
    /// <summary>
    /// The dialogs' sounds; others holds one clip per Others value, in its order.
    /// </summary>
    public class USound : MonoBehaviour
    {
        public enum Others
        {
            Star1,
            Star2,
            Star3
        }

        public static USound instance;

        public AudioSource audioSource;
        public AudioClip[] others;

        private void Awake()
        {
            instance = this;
        }

        public void Play(Others type, float volume)
        {
            audioSource.PlayOneShot(others[(int)type], volume);
        }
    }
}
