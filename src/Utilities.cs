/*
 * Stores bools in PlayerPrefs as ints; Flush writes all changed prefs to disk.
 */
namespace Utilities
{
    /// <summary>
    /// Bools over UnityEngine.PlayerPrefs, saved as 1 or 0.
    /// </summary>
    public static class PlayerPrefs
    {
        public static void SetBool(string key, bool value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            // A stored int other than 1, such as 2, reads as false; a missing key yields the
            // default.
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void Flush()
        {
            UnityEngine.PlayerPrefs.Save();
        }
    }
}
