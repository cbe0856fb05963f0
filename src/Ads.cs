using UnityEngine;
using UnityEngine.SceneManagement;

public class Ads : MonoBehaviour {

    /// <summary>
    /// Shows a rewarded video; when the ad network reports it watched, the pending reward of the
    /// scene is given ("game" or else "game2", the same test GameData.SetGem makes).
    /// </summary>
    public void ShowRewardAd()
    {
        AdNetwork.RewardedVideo.Show(OnAdFinished);
    }

    void OnAdFinished(bool watched)
    {
        if (!watched) return;
        if (SceneManager.GetActiveScene().name == "game")
            GameLogic.ViewAdSuccess();
        else
            GameLogic2.ViewAdSuccess();
    }
}
