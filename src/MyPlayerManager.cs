/*
 * Keeps the count of remaining suggestions in memory and in PlayerPrefs. Initialize loads it with
 * a default of 10, and each change writes both copies so they stay equal.
 */
using UnityEngine;

public class MyPlayerManager : OneLineSingleton<MyPlayerManager>
{
	public int suggestRemainingTime;
    private void UpdateInfo(){
        suggestRemainingTime = PlayerPrefs.GetInt("suggestRemainingTime", 10);
    }

    public void UpdateSuggestRemainingTime(int time){
        suggestRemainingTime = time;
        PlayerPrefs.SetInt("suggestRemainingTime", time);
    }

    public void UsingSuggest(){
        suggestRemainingTime--;
        PlayerPrefs.SetInt("suggestRemainingTime", suggestRemainingTime);
    }

    protected override void Initialize() {
		UpdateInfo();
	}
}
