/*
 * Shows pop-up messages by cloning templates under UI_Msg. Msg makes a plain message that its
 * Destroy component is told to remove with 3. Msg_Skill queues a skill message behind those still
 * on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMsg : MonoBehaviour {

    public Transform UI_Msg;
    public Transform SysMsg;
    public Transform SysMsg_Skill;

    public void Msg(string msg,bool big)
    {
        Transform SysMsg_ = Instantiate(SysMsg, new Vector3(0f, 0f, 0f), SysMsg.rotation);
        SysMsg_.SetParent(UI_Msg, false);
        SysMsg_.Find("msg").GetComponent<Text>().text = msg;
        SysMsg_.gameObject.SetActive(true);
        if (big) SysMsg_.GetComponent<Animator>().SetTrigger("big");
        SysMsg_.GetComponent<Destroy>().DestroySelf(3);
    }

    public void Msg_Skill(string msg)
    {        
        float delay = 0;
        // Each skill message already present adds its remaining time, capped at 1.5, so two with
        // 2.0 and 0.4 left give a delay of 1.9.
        foreach (Transform child in UI_Msg)
        {
            if (child.GetComponent<Ani_SkillMsg>())
            {
                float lefttime = child.GetComponent<Ani_SkillMsg>().lefttime;
                if (lefttime > 1.5f) lefttime = 1.5f;
                delay += lefttime;
            }
        }
        // Negative remaining times could pull the sum below zero, so it is floored.
        if (delay < 0) delay = 0;

        Transform SysMsg_Skill_ = Instantiate(SysMsg_Skill, new Vector3(0f, 0f, 0f), SysMsg.rotation);
        SysMsg_Skill_.SetParent(UI_Msg, false);
        SysMsg_Skill_.Find("msg").GetComponent<Text>().text = msg;
        SysMsg_Skill_.GetComponent<Ani_SkillMsg>().DelayShow(delay);
    }


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
