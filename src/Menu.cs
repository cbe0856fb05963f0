/*
 * Runs the menu scene. The restart button is shown only to a returning player, and the Light
 * object flashes for 2 seconds at random 4 to 6 second intervals. EnterGame starts the game scene
 * after a loading delay, and repeated restart taps wipe saved progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public Transform loadingUI;
    public Transform btnRestart;
    public Transform Light;
    int confirmCount;
    int confirmCountMax = 6;
    float timekeeping;
    float timerandom = 5;

    // Use this for initialization
    void Start()
    {
        timerandom = 5;
        if (PlayerPrefs.GetString("DearPlayer") == "yes")
        {
            btnRestart.gameObject.SetActive(true);
        }
        GameLogic.MusicInit();
    }

    // Update is called once per frame
    void Update()
    {
        timekeeping += Time.deltaTime;
        if (timekeeping >= timerandom)
        {
            timekeeping = 0;
            timerandom = Random.Range(4f, 6f);
            ShowLight();
        }
    }


    public void Restart()
    {
        // Each tap counts up; with the maximum of 6, the first tap reports 5 taps left and the
        // sixth wipes the data.
        confirmCount++;
        if (confirmCount >= confirmCountMax)
        {
            int tempLan = PlayerPrefs.GetInt("Language");
            string tempReview = PlayerPrefs.GetString("review");
            // Only the language and the string under the second saved key survive DeleteAll.
            // DearPlayer is left empty, so the loading scene treats the next start as new: it
            // resets sound, music and auto-save and opens the menu.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("DearPlayer", string.Empty);
            PlayerPrefs.SetString("review", tempReview);
            LanguageBase.SetLanguage(tempLan);
            ReloadScene();
        }
        else
        {
            string tip = string.Format(LanguageBase.GetString(525), (confirmCountMax - confirmCount).ToString());
            GameLogic.SystemMsg(tip);
        }
    }

    public void EnterGame()
    {          
        Invoke("ChangeScene", GameDefine.loadingTime);
        loadingUI.gameObject.SetActive(true);
    }

    public void ReloadScene()
    {
        SceneManager.LoadSceneAsync("loading");
    }

    void ChangeScene()
    {
        SceneManager.LoadSceneAsync("game");
    }

    public static void SystemMsg(string msg)
    {
        GameObject.Find("sysmsg").GetComponent<SystemMsg>().Msg(msg,false);
    }

    void ShowLight()
    {
        Light.gameObject.SetActive(true);
        Invoke("HideLight", 2);
    }

    void HideLight()
    {
        Light.gameObject.SetActive(false);
    }

}
