/*
 * Drives one numbered tile of a level-select grid. On Start it branches on
 * GameData.SelectedGameIndex and reads saved progress for the chosen world from PlayerPrefs or
 * Prefs. It then marks the tile cleared, current or locked through the activ sprites, the current
 * marker and the Button's interactable flag. On click, OnClickButton turns chosenWorld and level
 * into GameData.chosenLevel and a numeric id sent to ASCSDKInterface.StartLevel, then hands off to
 * _levelController.OnLoadGameButton. The game index, GameName and chosenWorld it reads are static
 * GameData state that HallUIForm and WorldButtonItem write.
 */
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
public class GridItem : MonoBehaviour
{
    /// <summary>
    /// Index 1 is the cleared sprite in every display routine; index 0 is used for locked tiles
    /// and, in the Bobble and EnergyNode routines, also for the current tile.
    /// </summary>
    public Sprite[] activ;
    /// <summary>
    /// Tile number within the world, compared against stored progress and combined with chosenWorld
    /// into the ids built in OnClickButton.
    /// </summary>
    public int level;
    /// <summary>
    /// Marker switched on for the current tile; most routines also switch it off on cleared tiles.
    /// </summary>
    public GameObject current;
    public LevelController _levelController;
    /// <summary>
    /// Filled only in Start for game index 1, just before UnrollBallShowLevel reads it.
    /// </summary>
    int unlockedLevel;
    #region LevelSelect
    public GameObject BackgroundLoading;

    /// <summary>
    /// Resource name handed to ModeContainer.Load in _Start.
    /// </summary>
    public const string path = "LEVELS";
    /// <summary>
    /// _Start appends one entry per loaded mode each time it runs.
    /// </summary>
    public List<MODEDATA> ListModeData = new List<MODEDATA>();

    #endregion


    private void Start()
    {
        // Indexes follow the hub buttons in HallUIForm: 0 HexaPuzzle, 1 UCommon, 2 Klotski, 3
        // Bobble, 4 EnergyNode, 5 OnDrawFeeButton, 6 OneLine, 7 LaserSell. Any other value leaves
        // the tile as laid out.
        switch (GameData.SelectedGameIndex)
        {
            case 0:
                HexaPuzzleShowLevel();
                break;
            case 1:
                // Stored unlocked value plus one, so a stored 3 makes tile 4 current and tiles 1
                // to 3 cleared.
                unlockedLevel = Prefs.GetUnlockedLevel(Prefs.currentMode, Prefs.currentWorld) + 1;
                UnrollBallShowLevel();
                break;
            case 2:
                KlotskiShowLevel();
                break;
            case 3:
                BobbleShowLevel();
                break;
            case 4:
                EnergySolutionPoint();
                break;
            case 5:
                DrawFee();
                break;
            case 6:
                OneLineShowLevel();
                break;
            case 7:
                LaserSellShowLevel();
                break;
        }
    }

    void LaserSellShowLevel()
    {
        // The key uses chosenWorld - 1, as the world screen reads it, and the +1 moves the current
        // tile one past the stored value. For example, stored 4 gives levels below 5 cleared, 5
        // current and 6 or more locked.
        var temp = PlayerPrefs.GetInt(GameData.GameName + "World :" + (GameData.chosenWorld - 1)) + 1;
        if (level < temp)
        {
            GetComponent<Image>().sprite = activ[1];
            current.SetActive(false);
        }
        else if (level == temp)
        {
            current.SetActive(true);
        }
        else
        {
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }


    }

    void OneLineShowLevel()
    {
        // Here the stored value itself is the current tile: stored 4 clears 1 to 3, marks 4
        // current and locks 5 upward. An unset key reads 0, so no tile numbered from 1 is cleared
        // or current.
        var temp = PlayerPrefs.GetInt(GameData.GameName + "World :" + (GameData.chosenWorld - 1));
        if (level < temp)
        {
            GetComponent<Image>().sprite = activ[1];
            current.SetActive(false);
        }
        else if (level == temp)
        {
            current.SetActive(true);
        }
        else
        {
            // Locked tiles keep the marker as laid out and stop taking clicks.
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }

    }

    void DrawFee()
    {

    }

    void HexaPuzzleShowLevel()
    {
        // Same rule as OneLineShowLevel, read under the HexaPuzzle game name.
        var temp = PlayerPrefs.GetInt(GameData.GameName + "World :" + (GameData.chosenWorld - 1));
        if (level < temp)
        {
            GetComponent<Image>().sprite = activ[1];
            current.SetActive(false);
        }
        else if (level == temp)
        {
            current.SetActive(true);
        }
        else
        {
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }
    }

    void UnrollBallShowLevel()
    {
        // Cleared tiles here only swap the sprite and leave the marker as laid out.
        if (level < unlockedLevel)
        {
            GetComponent<Image>().sprite = activ[1];
        }
        else if (level == unlockedLevel)
        {
            current.SetActive(true);
        }
        else
        {
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }
    }

    void KlotskiShowLevel()
    {
        // Same comparison as OneLineShowLevel, read under the Klotski game name.
        var temp = PlayerPrefs.GetInt(GameData.GameName + "World :" + (GameData.chosenWorld - 1));
        if (level < temp)
        {
            GetComponent<Image>().sprite = activ[1];
            current.SetActive(false);
        }
        else if (level == temp)
        {
            current.SetActive(true);
        }
        else
        {
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }
    }

    void BobbleShowLevel()
    {

        // The stored value minus 1, an unset key counting as 1. Stored 5 gives temp 4: levels 1..4
        // show cleared, 5 is current with the locked sprite, and 6 or more are locked.
        var temp = PlayerPrefs.GetInt(GameData.GameName + "World :" + (GameData.chosenWorld - 1), 1) - 1;
        if (level < temp)
        {
            GetComponent<Image>().sprite = activ[1];
        }
        else if (level > temp && temp + 1 != level)
        {
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }
        else if (level == temp + 1)
        {
            GetComponent<Image>().sprite = activ[0];
            current.SetActive(true);
        }
        else if (level == temp)
        {
            // The tests run in order, so a tile equal to temp skips the first three branches and
            // lands here, showing the cleared sprite.
            GetComponent<Image>().sprite = activ[1];
        }

    }

    void EnergySolutionPoint()
    {

        // Key is EnergyNode plus the 1-based chosenWorld, with no -1 and no +1. Stored 4 clears 1
        // to 4, makes 5 current with the locked sprite and locks 6 upward; an unset key reads 0,
        // making tile 1 current.
        var temp = PlayerPrefs.GetInt("EnergyNode" + GameData.chosenWorld);
        if (level < temp)
        {
            GetComponent<Image>().sprite = activ[1];
        }
        else if (level > temp && temp + 1 != level)
        {
            GetComponent<Image>().sprite = activ[0];
            GetComponent<Button>().interactable = false;
        }
        else if (level == temp + 1)
        {
            GetComponent<Image>().sprite = activ[0];
            current.SetActive(true);
        }
        else if (level == temp)
        {
            GetComponent<Image>().sprite = activ[1];
        }

    }


    #region LevelController
    void _Start()
    {
        ModeContainer m = ModeContainer.Load(path);

        int i_Idmode = m.modes.Count;
        int iTempMode = 0;
        // Builds one MODEDATA per loaded mode, numbered from 0 in load order, with TotalLevel and
        // TextLevel both taken from the mode's texts.
        foreach (Mode mode in m.modes)
        {
            MODEDATA mODE = new MODEDATA();
            mODE.idMode = iTempMode;
            mODE.NameMode = mode.nameMode;

            mODE.TotalLevel = mode.texts.Count;

            mODE.TextLevel = mode.texts.ToArray();
            ListModeData.Add(mODE);
            iTempMode++;
        }

        // 创建监听相应模式
        SelectModeManager.Instance.CreateMode(ListModeData.ToArray());

    }

    public void OnClickButton()
    {
        // The loading background is shown before any per-game state changes.
        BackgroundLoading.SetActive(true);
        switch (GameData.SelectedGameIndex)
        {
            case 0:


                GameData.chosenLevel = level;
                // Flattens world and tile at 60 per world, e.g. world 2, level 5 gives 65, also the
                // reported id. Above 100 chosenLevel keeps the bare tile number.
                var chapter = (GameData.chosenWorld - 1) * 60 + level;
                if (chapter <= 100)
                {
                    GameData.chosenLevel = chapter;
                    GameData.ChooseLevels = chapter;
                }

                ASCSDKInterface.Instance.StartLevel(GameData.ChooseLevels.ToString());
                break;
            case 1:
                if (AudioClipManager.instance != null)
                {
                    AudioClipManager.instance.Play();
                }
                // Prefs.currentLevel is zero-based, so tile 5 stores 4.
                Prefs.currentLevel = level-1;
                Debug.Log(Prefs.currentLevel);
                // Ids for this game start after 100: world 1, tile 5 gives 105. Above 200 the id
                // is not written, and ChooseLevels keeps whatever it held before the click.
                chapter = (GameData.chosenWorld - 1) * 60 + level+100;
                if (chapter <= 200)
                {
                    GameData.ChooseLevels = chapter;
                }
                ASCSDKInterface.Instance.StartLevel(GameData.ChooseLevels.ToString());
                break;
            case 2:
                GameData.chosenLevel = level;
                Debug.Log("华容道");
                Debug.Log("PlayBackGroundMusic");
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.PlayBackGroundMusic();
                }
                // 50 tiles per world, offset by 300: world 2, tile 3 gives 353. Ids above 400
                // leave ChooseLevels unchanged.
                chapter = (GameData.chosenWorld - 1) * 50 + level+300;
                if (chapter <= 400)
                {
                    GameData.ChooseLevels = chapter;
                }
                ASCSDKInterface.Instance.StartLevel(GameData.ChooseLevels.ToString());
                break;
            case 3:
                // chosenLevel is flattened at 60 per world, so world 2, tile 5 gives 65. The
                // reported id adds 400 to the same number and is written only up to 450.
                GameData.chosenLevel = GameData.chosenWorld * 60 - 60 + level;
                chapter = (GameData.chosenWorld - 1) * 60 + level+400;
                if (chapter <= 450)
                {
                    GameData.ChooseLevels = chapter;
                }
                ASCSDKInterface.Instance.StartLevel(GameData.ChooseLevels.ToString());
                break;
            case 4:
                // Flattened at 60 per world but zero-based: world 1, tile 1 gives 0. The id adds
                // 200 to the 1-based number and is written only up to 300.
                GameData.chosenLevel = GameData.chosenWorld * 60 - 60 + level - 1;
                chapter = (GameData.chosenWorld - 1) * 60 + level + 200;
                if (chapter <= 300)
                {
                    GameData.ChooseLevels = chapter;
                }
                ASCSDKInterface.Instance.StartLevel(GameData.ChooseLevels.ToString());
                break;
            case 5:
                // This game records only the tile number and reports no id.
                GameData.chosenLevel = level;
                break;
            case 6:
                GameData.chosenLevel = level;
                // Flattened at 25 per world: world 3, tile 4 gives 54. No id is reported.
                GameData.chosenLevel = GameData.chosenWorld * 25 - 25 + GameData.chosenLevel;
                break;
            case 7:
                // Zero-based tile index within the world, which is what OnSelectMode receives
                // below.
                GameData.chosenLevel = level - 1;
                Sound.instance.PlayLaserSellBGLoop();
                // 50 per world, offset by 450 and written only up to 500: world 1, tile 10 gives
                // 460.
                chapter = (GameData.chosenWorld - 1) * 50 + level + 450;
                if (chapter <= 500)
                {
                    GameData.ChooseLevels = chapter;
                }
                ASCSDKInterface.Instance.StartLevel(GameData.ChooseLevels.ToString());
                // _Start passes the mode list to SelectModeManager.CreateMode before OnSelectMode
                // is called with the world and the zero-based tile.
                _Start();
                SelectModeManager.Instance.OnSelectMode(GameData.chosenWorld, GameData.chosenLevel);
                break;
        }

        // Every game index, including values with no case, ends by asking the controller to load
        // the game and playing the default button sound.
        _levelController.OnLoadGameButton();
        Sound.instance.PlayButton(global::Sound.Button.Default);
    }

    #endregion
}
