/*
 * Victory dialog that shows a title string chosen by GameData.gameTypes and, for some game types,
 * reports the win to the advertising and SDK services. It reads the saved star count for Prefs'
 * current world and level and animates that many stars into place one after another. The next
 * button advances Prefs.currentLevel and reloads scene 4, or loads scene 1 after the last level,
 * then closes the dialog.
 */
using UnityEngine;
using System.Collections;
using WelsaNo;
using UnityEngine.UI;

public class WinDialog : UDialog
{
    public static WinDialog ins;
    public GameObject[] stars;
    public Text levelName;
    public bool isRete = false;
    public Canvas canvas;

    public WinDialog()
    {
        
    }

    protected override void Start()
    {
        base.Start();
        // Only UCommon and Bobble call the advertising and SDK services. UCommon passes Prefs'
        // world and level, while Bobble passes GameData's chosen world and level.
        switch (GameData.gameTypes)
        {
            case GameTypes.HexaPuzzle:
                levelName.text = "六边形消消乐";
                break;
            case GameTypes.UCommon:
                levelName.text = "滚动迷城";
                APESingle.Instance.AdvertisingControl(Prefs.currentWorld, Prefs.currentLevel);
                ASCSDKInterface.Instance.FinishLevel(GameData.ChooseLevels.ToString());
                break;
            case GameTypes.Klotski:
                levelName.text = "华容道";
                break;
            case GameTypes.Bobble:
                levelName.text = "泡泡龙";
                APESingle.Instance.AdvertisingControl(GameData.chosenWorld, GameData.chosenLevel);
                break;
			case GameTypes.OneLine:
				levelName.text = "一笔画";
                break;
            case GameTypes.LaserSell:
                levelName.text = "光线解谜"; //题目名称
                break; 
            case GameTypes.EnergyNode:
                levelName.text = "能量解点"; //题目名称
                break; 
        }
        canvas=GetComponent<Canvas> ();
        canvas.sortingLayerID = 0;
        ins = this;
        // The rating flag is only updated from level index 2 upward. Below that, isRete keeps its
        // current value, which starts as false.
        if (Prefs.currentLevel+1 >= 3)
        {
            if (PlayerPrefs.HasKey("isRateOver"))
            {
                isRete = true;
            }
            else
            {
                isRete = false;
            }
        }
        StartCoroutine(ShowStars());
    }

    IEnumerator ShowStars()
    {
        // The loop below indexes stars and starSounds by i, so numStars must stay within 0 to 3.
        int numStars = Prefs.GetNumStar(Prefs.currentWorld, Prefs.currentLevel);

        // All three stars are hidden before the half-second pause so that only the earned ones
        // appear, one at a time.
        stars[0].SetActive(false);
        stars[1].SetActive(false);
        stars[2].SetActive(false);
        yield return new WaitForSeconds(.5f);

        float time = 0.3f;
        USound.Others[] starSounds = new[] { USound.Others.Star1, USound.Others.Star2, USound.Others.Star3 };

        for (int i = 0; i < numStars; i++)
        {
            GameObject star = stars[i];
            star.SetActive(true);
            // The saved position is the tween target. Each star starts 40 units higher, at 7x
            // scale and 0.3 alpha, and settles back over 0.3 seconds.
            Vector3 localPosition = star.transform.localPosition;
            star.transform.localPosition += Vector3.up * 40;
            star.transform.localScale = Vector3.one * 7;
            star.GetComponent<Image>().canvasRenderer.SetAlpha(0.3f);

            iTween.MoveTo(star, iTween.Hash("position", localPosition, "isLocal", true, "time", time));
            iTween.ScaleTo(star, iTween.Hash("scale", Vector3.one, "isLocal", true, "time", time));
            star.GetComponent<Image>().CrossFadeAlpha(1, time, true);

            USound.instance.Play(starSounds[i], 1f);
            // Waiting out each tween staggers the stars, so star i starts at 0.5 + 0.3·i seconds;
            // the third star starts at 1.1 seconds.
            yield return new WaitForSeconds(time);
        }
    }

    public void OnNextClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        // The start of the next level number is reported on every click, including when the last
        // level sends the player to scene 1.
        ASCSDKInterface.Instance.StartLevel((Prefs.currentLevel+1).ToString());// 关闭升级页面,页面统计开始关卡
        // Level indexes run from 0 to NUMLEVEL-1, and only an index below the last one advances.
        if (Prefs.currentLevel < UConst.NUMLEVEL - 1)
        {
            Prefs.currentLevel++;
            UCUtils.LoadScene(4, true);
        }
        else
        {
            UCUtils.LoadScene(1, true);
        }

        Close();
    }
}
