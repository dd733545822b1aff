using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bubble level's play: its state, the loaded bubble, the lantern bottles and the shots left.
/// The level runs from Start, which also shows the level's bottles.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public static GameplayController Instance;

    public Enums.GameState State;
    public bool isShooting;
    public Bubble _loadedBubble;
    public Bottle bottle;
    public GameObject loseMenu;
    public int remainingShoots;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        State = Enums.GameState.playing;
        bottle.ShowBottles();
    }

    public void UpdateLoadedBubble(int id)
    {
        if (_loadedBubble.ShowingPart != null)
        {
            _loadedBubble.ShowingPart.SetActive(false);
        }
        _loadedBubble.ID = id;
        _loadedBubble.ShowingPart = _loadedBubble.parts[id];
        _loadedBubble.ShowingPart.SetActive(true);
    }

    /// <summary>
    /// Off ends a bottle's special-bubble change, so play goes on.
    /// </summary>
    public void SetBubbleSwapping(bool on)
    {
        if (!on && State == Enums.GameState.betweenBubbleDestroy)
        {
            State = Enums.GameState.playing;
        }
    }

    /// <summary>
    /// id: 0 blue, 1 red, 2 yellow, 3 green. A full bottle glows.
    /// </summary>
    public void UpdateBottleStatus(int id, bool full)
    {
        Image water = bottle.blueWater;
        GameObject glow = bottle.Blue_Effect;
        if (id == 1)
        {
            water = bottle.redWater;
            glow = bottle.Red_Effect;
        }
        else if (id == 2)
        {
            water = bottle.yellowWater;
            glow = bottle.Yellow_Effect;
        }
        else if (id == 3)
        {
            water = bottle.greenWater;
            glow = bottle.Green_Effect;
        }
        water.fillAmount = full ? 1f : 0f;
        glow.SetActive(full);
    }

    public void ShowLoseMenu()
    {
        loseMenu.SetActive(true);
    }

    /// <summary>
    /// Shots bought after running out let the level go on.
    /// </summary>
    public static void AddExtraShoot(int n)
    {
        Instance.remainingShoots += n;
        if (Instance.State == Enums.GameState.OutOfMove)
        {
            Instance.State = Enums.GameState.playing;
        }
    }
}
