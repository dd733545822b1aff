/*
 * Holds static, globally readable game settings: device-type labels, a PC flag, store and
 * ad-service identifiers and a gravity value, while the behaviour's own lifecycle methods do
 * nothing.
 */
using UnityEngine;

public class EConst : MonoBehaviour {

	/// <summary>
	/// Starts empty and nothing in this class assigns it, so readers must expect the empty default.
	/// </summary>
	public static string deviceType = string.Empty; // ipad,iphone4, iphone5

	public static  string IPAD = "ipad";
	public static string IPHONE = "iphone";
	public static string IPHONE5 = "iphone5";
	/// <summary>
	/// Defaults to false, since it has no initializer.
	/// </summary>
	public static bool IS_PC;
    public static string LEADER_BOARD_ID = "com.melrerel.energyNode";
    
	public static  int appid = 0;
	public static  string wp8ID = "YOUR_WP8_APP_ID";

    public static string AdmobIdIOS = "YOUR_ADMOB_ID_IOS";
    public static string AdmobIdAndriod = "YOUR_ADMOB_ID_ANDROID";

    public static string CBIdIOS = "YOUR_CHARTBOOST_APP_ID_IOS";
    public static string CBSigIOS = "YOUR_CHARTBOOST_APP_SIGNATURE_IOS";

    public static string CBIdAndroid = "YOUR_CHARTBOOST_APP_ID_ANDROID";
    public static string CBSigAndriod = "YOUR_CHARTBOOST_APP_SIGNATURE_ANDROID";

   
    public static string AndroidBuddleId = "com.melrerel.energyNode";
    public static int Gravity = 10;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
