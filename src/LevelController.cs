using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level grid's loader: starts the chosen game's play scene.
/// </summary>
public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Build index of each game's play scene, by GameData.SelectedGameIndex.
    /// </summary>
    public int[] playScenes;

    public void OnLoadGameButton()
    {
        SceneManager.LoadScene(playScenes[GameData.SelectedGameIndex]);
    }
}
