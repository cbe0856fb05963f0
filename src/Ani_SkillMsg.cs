using UnityEngine;

public class Ani_SkillMsg : MonoBehaviour {
    // Time until this message has finished showing; 0 until DelayShow is called.
    public float lefttime;
    public float showtime = 2f;

    /// <summary>
    /// The clone waits delay seconds with its text hidden, shows it for showtime seconds and then
    /// removes itself.
    /// </summary>
    public void DelayShow(float delay)
    {
        lefttime = delay + showtime;
        transform.Find("msg").gameObject.SetActive(false);
        gameObject.SetActive(true);
        Invoke("Show", delay);
        Invoke("Hide", lefttime);
    }

    void Show()
    {
        transform.Find("msg").gameObject.SetActive(true);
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
