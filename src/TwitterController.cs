/*
 * Builds a Twitter status-sharing address from a localised message, percent-encodes the message
 * and opens it with Application.OpenURL. ShareScore includes the current score, and ShareGame only
 * the store link.
 */
using UnityEngine;

public class TwitterController : MonoBehaviour {

	public static TwitterController Instance{
		get;
		set;
	}

	private string sharePath = "http://twitter.com/home?status=";

	private string gameLink = "https://play.google.com/store/apps/details?id=com.valtania.slovakiaup";

	void Awake(){
		Instance = this;
	}

	public void ShareScore(){
		// Language 0 picks English and any other value Slovak; EscapeDataString encodes the
		// spaces, newline and diacritics so the message stays one query value.
		string shareLinkTwitter = sharePath + System.Uri.EscapeDataString (GamePreferences.Instance.Language == 0 ? ("I reach distance " + GameController.Instance.Score + "m! " +
			"\nPlay Slovakia Up -> " + gameLink) : ("Dosiahol som výšku " + GameController.Instance.Score + "m! " +
				"\nPoď hrať Slovakia Up -> " + gameLink));
		Application.OpenURL (shareLinkTwitter);
	}

	public void ShareGame(){
		string shareLinkTwitter = sharePath + System.Uri.EscapeDataString (GamePreferences.Instance.Language == 0 ? "Play Slovakia Up! \nDownload link -> " + gameLink :
			"Poď hrať Slovakia Up! \nOdkaz na stiahnutie -> " + gameLink);
		Application.OpenURL (shareLinkTwitter);
	}
}
