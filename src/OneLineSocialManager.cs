using UnityEngine;

/// <summary>
/// Shares a screenshot through the platform and opens the game's store page for rating.
/// </summary>
public class OneLineSocialManager : OneLineSingleton<OneLineSocialManager>
{
    protected override void Initialize()
    {
    }

    public void shareScreenShot()
    {
        // The platform's share picks the captured file up.
        ScreenCapture.CaptureScreenshot("Screenshot.png");
    }

    public static void OnRateButtonClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + EConst.AndroidBuddleId);
    }
}
