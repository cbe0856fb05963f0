/*
 * Spawns floating coin or gem reward popups under uiAni, delaying each new one so it starts after
 * the running popups are partly done. PlayGetMoney_L does the same for a long amount.
 */
using DG.Tweening;
using UnityEngine;

public class UI_Ani : MonoBehaviour
{
    public Transform uiAni;
    public Transform getmoney;
    public Transform getgem;

    /// <summary>
    /// anitype 1 shows coins and 2 shows gems; any other value leaves prefab null and the Instantiate
    /// call fails.
    /// </summary>
    public void PlayGetMoney(int anitype, int num, bool big)
    {
        Transform prefab = null;
        if(anitype == 1)
            prefab = getmoney;
        else if(anitype == 2)
            prefab = getgem;

        // The delay sums the remaining time of each active popup, each capped at 0.5 s; popups
        // with 1.2 and 0.3 s left give 0.5 + 0.3 = 0.8 s.
        float delay = 0;
        foreach (Transform child in uiAni)
        {
            if (child.gameObject.activeSelf && child.GetComponent<Ani_GetMoney>())
            {
                float lefttime = child.GetComponent<Ani_GetMoney>().lefttime;
                if (lefttime > 0.5f)
                    lefttime = 0.5f;
                delay += lefttime;
            }
            
        }
        // A popup whose lefttime has gone negative can pull the sum below zero, so it is clamped.
        if (delay < 0)
            delay = 0;

        // The new popup is created after the loop, so it never adds to its own delay.
        Transform other = Instantiate(prefab);
        other.SetParent(uiAni, false);
        other.Find("back/num").GetComponent<UnityEngine.UI.Text>().text = num.ToString();
        other.gameObject.SetActive(true);
        if (big)
            other.GetComponent<Ani_GetMoney>().DelayShow(delay, "big");
        else
            other.GetComponent<Ani_GetMoney>().DelayShow(delay, "normal");
        // The global big-money flag is cleared after every popup, whether or not this one used the
        // big style.
        GameLogic.IsGetBigMoney = false;
    }

    public void PlayGetMoney_L(int anitype, long num, bool big)
    {
        Transform prefab = null;
        if (anitype == 1)
            prefab = getmoney;
        else if (anitype == 2)
            prefab = getgem;

        float delay = 0;
        foreach (Transform child in uiAni)
        {
            if (child.gameObject.activeSelf && child.GetComponent<Ani_GetMoney>())
            {
                float lefttime = child.GetComponent<Ani_GetMoney>().lefttime;
                if (lefttime > 0.5f)
                    lefttime = 0.5f;
                delay += lefttime;
            }

        }
        if (delay < 0)
            delay = 0;

        Transform other = Instantiate(prefab);
        other.SetParent(uiAni, false);
        other.Find("back/num").GetComponent<UnityEngine.UI.Text>().text = num.ToString();
        other.gameObject.SetActive(true);
        if (big)
            other.GetComponent<Ani_GetMoney>().DelayShow(delay, "big");
        else
            other.GetComponent<Ani_GetMoney>().DelayShow(delay, "normal");
        GameLogic.IsGetBigMoney = false;
    }
}
