/*
 * Counts down a three-hour ceremony wait, where the seconds left are CeremonyTime minutes minus
 * GameData.remainingTime. Start either shows the claimable state or starts a coroutine that
 * recomputes remainingSecond each second and writes it as HH:MM:SS into three Text fields. Update
 * stops that coroutine and hides the digits once the value leaves its range. Claiming resets the
 * GameData times, saves them and restarts the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownControl : MonoBehaviour
{
    public Text Hour, Min, Second;
    public Image GetUI, NotGetUI;
    public GameObject ShowGetCereMonoy;
    public GameObject PageNumber;

    /// <summary>
    /// These are minutes, not seconds; every use multiplies by 60, giving 10800 seconds.
    /// </summary>
    private const int CeremonyTime = 180;

    private bool IsGetCeremony = false;
    private int remainingSecond;
    private Coroutine timer;
    // Use this for initialization
    void Start()
    {
        // Math.Abs lets three or more hours in either direction count as the full CeremonyTime, so
        // the ceremony is claimable at once.
        if (Math.Abs(GameData.remainingTime.TotalHours) >= 3)
        {
            IsGetCeremony = true;
        }

        if (IsGetCeremony)
        {
            CanGetCereMonoy(true);

            Hour.gameObject.SetActive(false);
            Min.gameObject.SetActive(false);
            Second.gameObject.SetActive(false);
        }
        else
        {
            CanGetCereMonoy(false);
            timer = StartCoroutine(startTime());
            remainingSecond = CeremonyTime * 60 - int.Parse(GameData.remainingTime.TotalSeconds.ToString());
        }
    }

    //开启计时器
    public IEnumerator startTime()
    {
        while (true)
        {
            //等待1秒
            yield return new WaitForSeconds(1f);
            // StarTime is refreshed on every tick before the remaining seconds are recomputed from
            // GameData.
            GameData.StarTime = DateTime.Now;
            remainingSecond = CeremonyTime * 60 - int.Parse(GameData.remainingTime.TotalSeconds.ToString());

            // Example: remainingSecond 3725 gives 3725 % 60 = 5, shown as "05"; 62 % 60 = 2
            // minutes, shown as "02:"; and 3725 / 3600 = 1 hour, shown as "01:".
            Second.text = (remainingSecond % 60).ToString();
            if (remainingSecond % 60 < 10)//显示两位秒数
            {
                Second.text = "0" + (remainingSecond % 60).ToString();
            }

            Min.text = (remainingSecond / 60 % 60).ToString() + ":";
            if (remainingSecond / 60 % 60 < 10)//显示两位分钟数
            {
                Min.text = "0" + (remainingSecond / 60 % 60).ToString() + ":";
            }

            Hour.text = (remainingSecond / 3600).ToString() + ":";
            if (remainingSecond / 3600 < 10)//显示两位小时数
            {
                Hour.text = "0" + (remainingSecond / 3600).ToString() + ":";
            }
        }
    }

    void Update()
    {
        // The upper bound allows one second past the full 10800. In the claimable case
        // remainingSecond stays 0, so the digits are hidden every frame.
        if (remainingSecond <= 0 || remainingSecond > (CeremonyTime * 60 + 1))//已到可领取仪式时间
        {
            if (timer != null)
            {
                StopCoroutine(timer);
                timer = null;
            }

            Hour.gameObject.SetActive(false);
            Min.gameObject.SetActive(false);
            Second.gameObject.SetActive(false);
        }
    }

    public void GetCereMonyButtonClick()
    {
        CanGetCereMonoy(false);
        GameData.overTime = System.DateTime.Now;
        GameData.StarTime = System.DateTime.Now;
        GameData.SavaGameData();
        remainingSecond = CeremonyTime * 60 - int.Parse(GameData.remainingTime.TotalSeconds.ToString());

        Hour.gameObject.SetActive(true);
        Min.gameObject.SetActive(true);
        Second.gameObject.SetActive(true);
        // Stopping any running timer first keeps only one coroutine writing the text.
        if (timer != null)
        {
            StopCoroutine(timer);
        }
        timer = StartCoroutine(startTime());
        ShowGetCereMonoy.SetActive(true);

        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public void CanGetCereMonoy(bool Iscan)
    {
        GetUI.gameObject.SetActive(Iscan);
        NotGetUI.gameObject.SetActive(!Iscan);
    }

    //点击播放声音
    public void ButtonClickPlaySound()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    /// <summary>
    /// Scaling to zero hides this object and PageNumber without deactivating them;
    /// ButtonClickScale_1 restores them.
    /// </summary>
    public void ButtonClickScale_0()
    {
        //背包按钮放大放小
        this.gameObject.transform.localScale = Vector3.zero;
        PageNumber.transform.localScale = Vector3.zero;
    }

    public void ButtonClickScale_1()
    {
        //背包按钮放大放小
        this.gameObject.transform.localScale = Vector3.one;
        PageNumber.transform.localScale = new Vector3(0.4156311f,0.4156311f,0.4156311f);
    }
}
