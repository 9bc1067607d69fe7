/*
 * Builds a game-invite message whose title, text and button label follow the saved language, and
 * sends it through Firebase Invites with a deep link to the game's store page.
 */
using Firebase.Invites;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FirebaseInviteController : MonoBehaviour
{
    public static FirebaseInviteController Instance { set; get; }

    public void Awake()
    {
        Instance = this;
    }

    public void SendInvite()
    {
        Invite invite = new Invite()
        {
            TitleText = "Slovakia Up",
            MessageText = GamePreferences.Instance.Language == 0 ? "Play Slovakia Up! It's awesome." : "Hraj skvelú hru Slovakia Up!",
            CallToActionText = GamePreferences.Instance.Language == 0 ? "Download it for FREE" : "Stiahni zadarmo",
            DeepLinkUrl = new Uri("https://play.google.com/store/apps/details?id=com.valtania.slovakiaup")
        };

        FirebaseInvites.SendInviteAsync(invite);
    }
}
