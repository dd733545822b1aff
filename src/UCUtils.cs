using UnityEngine.SceneManagement;

/// <summary>
/// UCommon's scene helper.
/// </summary>
public static class UCUtils
{
    /// <summary>
    /// Loads the scene of that build index. There is no screen fader here, so both ways load at once.
    /// </summary>
    public static void LoadScene(int index, bool useScreenFader)
    {
        SceneManager.LoadScene(index);
    }
}
