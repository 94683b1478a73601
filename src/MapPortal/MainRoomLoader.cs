/*
 * On start, checks connectivity by requesting a web page. On success it requests item data from
 * AmazonIAP for five ids, sets the language and localization from the system language, and loads
 * the main room scene that suits the device. Without a connection it shows a retry window whose
 * button reloads the Loader scene.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Test/MainRoomLoader")]
public class MainRoomLoader : Singleton<MainRoomLoader>
{
    /// <summary>
    /// These are device codes compared with FCBinding.GetDeviceType. IPAD is never tested, so 2 and
    /// any other code load MainRoomHD.
    /// </summary>
    public const int IPAD = 2;

    public const int IPHONE = 1;

    public const int ANDROID = 5;

    private Rect mButtonRect;

    private void Start()
    {
        base.StartCoroutine(this.cor_LoadMainRoom());
    }

    private IEnumerator cor_LoadMainRoom()
    {
        WWW www = new WWW("http://www.google.com");
        yield return www;
        // A null error means the request completed; any error goes to the retry window.
        if (www.error == null)
        {
            AmazonIAP.initiateItemDataRequest(new string[]
            {
                "m5stery",
                "m1stery",
                "m2stery",
                "m3stery",
                "m4stery"
            });
            LangSelector langSelector = new LangSelector();
            string lang = langSelector.getSystemLang();
            // A code other than "en" or "ru" leaves the game language and localization file
            // unchanged.
            if (lang == "en")
            {
                GameState.setGameLanguage(GameLanguage.English);
                Localizator.readLangFile(GameLanguage.English);
            }
            else if (lang == "ru")
            {
                GameState.setGameLanguage(GameLanguage.Russian);
                Localizator.readLangFile(GameLanguage.Russian);
            }
            if (FCBinding.GetDeviceType() == IPHONE)
            {
                Application.LoadLevel("MainRoom");
            }
            else if (FCBinding.GetDeviceType() == ANDROID)
            {
                Application.LoadLevel("MainRoom");
            }
            else
            {
                Application.LoadLevel("MainRoomHD");
            }
        }
        else
        {
            this.showFailWindow();
        }
        yield break;
    }

    private void showFailWindow()
    {
        GameObject prefab = PrefabsHolder.GetTextInfoWindowPrefab();
        GameObject failWindow = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0f, 0f, -70f), Quaternion.identity);
        failWindow.GetComponent<TextInfoWindow>().initWithText("You need connection to internet", delegate
        {
            Application.LoadLevel("Loader");
        });
        failWindow.GetComponent<TextInfoWindow>().setButtonText("Try again");
    }
}
