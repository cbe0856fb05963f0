using UnityEngine;

public class Ani_GetMoney : MonoBehaviour {
    // Time until this popup has finished; 0 until DelayShow is called.
    public float lefttime;
    public float showtime = 1f;
    string anitype;

    /// <summary>
    /// Plays the "big" or "normal" popup after delay seconds, then removes the popup.
    /// </summary>
    public void DelayShow(float delay, string ani)
    {
        anitype = ani;
        lefttime = delay + showtime;
        Invoke("Play", delay);
        Invoke("Hide", lefttime);
    }

    void Play()
    {
        gameObject.GetComponent<Animator>().SetTrigger(anitype);
    }

    void Hide()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        if (lefttime > 0) lefttime -= Time.deltaTime;
    }
}
