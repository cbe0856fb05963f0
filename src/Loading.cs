/*
 * Waits 2.5 seconds, then sends a player whose DearPlayer pref is "yes" to the game scene; anyone
 * else gets sound, music and auto-save set to "yes" and goes to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Invoke("EnterGame", 2.5f);
    }

    void EnterGame()
    {
        if (PlayerPrefs.GetString("DearPlayer") == "yes")
        {
            SceneManager.LoadScene("game");
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "yes");
            PlayerPrefs.SetString("MusicOn", "yes");
            PlayerPrefs.SetString("AutoSaveOn", "yes");
            SceneManager.LoadScene("menu");
        }
    }
	
	// Update is called once per frame
	void Update()
    {
	}


}
