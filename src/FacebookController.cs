/*
 * Opens the Facebook feed dialog in the browser, passing the app id and the game's store link as
 * query parameters.
 */
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    public static FacebookController Instance { get; set; }

    string AppID = "YOUR_FACEBOOK_APP_ID";
    string sharePath = "https://www.facebook.com/dialog/feed?";
	string gameLink = "https://play.google.com/store/apps/details?id=com.valtania.slovakiaup";

	// Use this for initialization
	void Awake()
    {
        Instance = this;
    }
	
	
	public void ShareGame()
    {
        Application.OpenURL(sharePath + "app_id=" + AppID + "&link=" + gameLink);
    }
}
