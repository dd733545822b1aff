/*
 * Hub screen that starts each mini-game. Awake sets the form's type and show mode and, from the
 * second entry on, destroys the object tagged _GameState. Start binds child widgets by name, wires
 * each game button, loads GameData, shows coins and grade, and starts the one-time level data
 * load. Each game button writes GameName, gameTypes and SelectedGameIndex before loading scene 1,
 * where GridItem and WorldButtonItem read them. Update keeps the coin text current.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SUIFW;
using UnityEngine;

/// <summary>
/// 主界面
/// </summary>
public class HallUIForm : BaseUIForm
{
    Text gradeTxt;
    Text countTxt;
    Slider gradeSlider;
    GameObject homepage;
    public Toggle ShopToggle;
    Transform layout;
    public bool LoadDataFinished = false;

    public Button EnergyButton;
    public Button HexButton;
    public Button RollButton;
    public Button BobbleButton;
    public Button OneLineButton;
    public Button LaserSellButtton;
    public Button KlotskiButton;
    private void Awake()
    {
        CurrentUIType.UIForms_Type = UIFormType.Normal;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucency;
        // isHaveGameStack is static game state: the first Awake only sets it, and every later
        // Awake destroys whatever object carries the _GameState tag at that moment.
        if (GameData.isHaveGameStack)
        {
           
           Destroy(GameObject.FindGameObjectWithTag("_GameState"));
        }
        else
        {
            GameData.isHaveGameStack = true;
           
        }
    }

    void Start()
    {
        // Lookups go by child name, so these names must match the form's hierarchy.
        gradeTxt = UnityHelper.FindTheChildNode(gameObject, "GradeText").GetComponent<Text>();
        countTxt = UnityHelper.FindTheChildNode(gameObject, "coinTxt").GetComponent<Text>();
        gradeSlider = UnityHelper.FindTheChildNode(gameObject, "Slider").GetComponent<Slider>();
        homepage = UnityHelper.FindTheChildNode(gameObject, "homepage").gameObject;
        RigisterButtonObjectEvent("AddButton", OnShopButton);
        layout = UnityHelper.FindTheChildNode(gameObject, "Layout");
        EnergyButton.onClick.AddListener(OnEnergySolutionPoint);
        HexButton.onClick.AddListener(OnHexGameButton);
        RollButton.onClick.AddListener(OnUnrollGameButton);
        BobbleButton.onClick.AddListener(OnBobbleButton);
        OneLineButton.onClick.AddListener(OnOneLineButton);
        LaserSellButtton.onClick.AddListener(OnPuzzleButtton);
        KlotskiButton.onClick.AddListener(OnKlotskiGameButton);
        // Game data is loaded before the coin and grade texts are filled from it.
        GameData.LoadGameData();
        InitCoinsProperties();
        countTxt.text = GameData.coins.ToString();
        gradeTxt.text = GameData.garde.ToString();
        if (Sound.instance != null)
        {
            Sound.instance.PlayHomeBGLoop();
        }
        BobbleInitMap();
    }

    void BobbleInitMap()
    {
        // StartCoroutine runs LoadData up to its first yield at once, so both loads finish before
        // DataLoaded is set; LoadDataFinished turns true only one second later.
        if (!GlobalData.DataLoaded)
        {
            StartCoroutine(LoadData());
            GlobalData.DataLoaded = true;
        }
    }

    IEnumerator LoadData()
    {
        GlobalData.LoadLevelData();
        GlobalData.LoadTutorial();
        yield return new WaitForSeconds(1f);
        LoadDataFinished = true;
    }

    void InitCoinsProperties()
    {
        // On the first run the flag is set and saved at once, so later launches skip this.
        if (!GameData.isNotFirstPlayGame)
        {
            GameData.isNotFirstPlayGame = true;
            GameData.SavaGameData();
        }
    }

    void OnShopButton(GameObject go)
    {

        // Opens the shop by switching its toggle on.
        ShopToggle.isOn = true;
    }

    private void OnHexGameButton()
    {
        // All state is written before LoadScene so the level-select scene sees this game's name
        // and index when its objects start.
        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        GameData.GameName = "HexaPuzzle";
        GameData.gameTypes = GameTypes.HexaPuzzle;
        GameData.SelectedGameIndex = 0;

        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);

    }

    private void OnUnrollGameButton()
    {
        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        GameData.GameName = "UCommon";
        GameData.gameTypes = GameTypes.UCommon;
        GameData.SelectedGameIndex = 1;
        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);
    }

    private void OnKlotskiGameButton()
    {
        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        GameData.GameName = "Klotski";
        GameData.gameTypes = GameTypes.Klotski;
        GameData.SelectedGameIndex = 2;
        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);
    }

    private void OnBobbleButton()
    {
        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        GameData.GameName = "Bobble";
        GameData.gameTypes = GameTypes.Bobble;
        GameData.SelectedGameIndex = 3;
        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);
    }

    private void OnDrawFeeButton()
    {
        // Sets only the index; GameName and gameTypes keep the values of the last game chosen.
        GameData.SelectedGameIndex = 5;
        SceneManager.LoadScene(1);
    }

    private void OnOneLineButton()
    {
        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        GameData.GameName = "OneLine";
        GameData.gameTypes = GameTypes.OneLine;
        GameData.SelectedGameIndex = 6;
        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);
    }

    private void OnPuzzleButtton()
    {
        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        GameData.GameName = "LaserSell";
        GameData.gameTypes = GameTypes.LaserSell;
        GameData.SelectedGameIndex = 7;
        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);
    }

    void OnEnergySolutionPoint()
    {

        Sound.instance.PlayClick();
        Sound.instance.StopBG();
        // Matches the literal EnergyNode prefix in GridItem's progress key, and WorldButtonItem
        // builds its keys from this name.
        GameData.GameName = "EnergyNode";
        GameData.gameTypes = GameTypes.EnergyNode;
        GameData.SelectedGameIndex = 4;
        APESingle.Instance.Banner();
        SceneManager.LoadScene (1);
    }
    private void Update()
    {
        // Refreshed every frame, so coin changes made elsewhere show without an event.
        countTxt.text = GameData.coins.ToString();
    }

}
