/*
 * Sets the saved language from the device's system language on every start, so GamePreferences
 * must already have its Instance when this Awake runs.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour
{
    public static LanguageController Instance { set; get; }

    private void Awake()
    {
        Instance = this;
        SelectLanguage();
    }

    void SelectLanguage()
    {
        // Slovak and Czech select 1; English and every other language select 0.
        switch (Application.systemLanguage.ToString())
        {
            case "Slovak":
                GamePreferences.Instance.Language = 1;
                break;
            case "Czech":
                GamePreferences.Instance.Language = 1;
                break;
            case "English":
                GamePreferences.Instance.Language = 0;
                break;
            default:
                GamePreferences.Instance.Language = 0;
                break;
        }
    }
}
