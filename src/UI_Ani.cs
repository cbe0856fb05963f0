using DG.Tweening;
using UnityEngine;

public class UI_Ani : MonoBehaviour
{
    public Transform uiAni;
    public Transform getmoney;
    public Transform getgem;

    /// <summary>
    /// anitype 1 shows coins and 2 shows gems; any other value leaves p null and the Instantiate
    /// call fails.
    /// </summary>
    public void PlayGetMoney(int anitype, int num, bool big)
    {
        Transform p = null;
        if(anitype == 1)
            p = getmoney;
        else if(anitype == 2)
            p = getgem;

        float t = 0;
        // The delay is the sum of the remaining times of active reward animations, each capped at
        // 0.5 s, so new popups queue up. For example, lefttime values of 0.8 and 0.3 give a delay
        // of 0.8.
        foreach (Transform c in uiAni)
        {
            if (c.gameObject.activeSelf && c.GetComponent<Ani_GetMoney>())
            {
                float lt = c.GetComponent<Ani_GetMoney>().lefttime;
                if (lt > 0.5f)
                    lt = 0.5f;
                t += lt;
            }
            
        }
        if (t < 0)
            t = 0;

        Transform other = Instantiate(p);
        other.SetParent(uiAni, false);
        other.Find("back/num").GetComponent<UnityEngine.UI.Text>().text = num.ToString();
        other.gameObject.SetActive(true);
        if (big)
            other.GetComponent<Ani_GetMoney>().DelayShow(t, "big");
        else
            other.GetComponent<Ani_GetMoney>().DelayShow(t, "normal");
        // The big-reward flag is reset after every play, whether or not big was set.
        GameLogic.IsGetBigMoney = false;
    }

    /// <summary>
    /// This is the same as PlayGetMoney but takes a long amount, so totals past the int range
    /// display correctly.
    /// </summary>
    public void PlayGetMoney_L(int anitype, long num, bool big)
    {
        Transform p = null;
        if (anitype == 1)
            p = getmoney;
        else if (anitype == 2)
            p = getgem;

        float t = 0;
        foreach (Transform c in uiAni)
        {
            if (c.gameObject.activeSelf && c.GetComponent<Ani_GetMoney>())
            {
                float lt = c.GetComponent<Ani_GetMoney>().lefttime;
                if (lt > 0.5f)
                    lt = 0.5f;
                t += lt;
            }

        }
        if (t < 0)
            t = 0;

        Transform other = Instantiate(p);
        other.SetParent(uiAni, false);
        other.Find("back/num").GetComponent<UnityEngine.UI.Text>().text = num.ToString();
        other.gameObject.SetActive(true);
        if (big)
            other.GetComponent<Ani_GetMoney>().DelayShow(t, "big");
        else
            other.GetComponent<Ani_GetMoney>().DelayShow(t, "normal");
        GameLogic.IsGetBigMoney = false;
    }
}
