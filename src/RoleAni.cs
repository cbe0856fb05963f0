/*
 * Animates one NPC with its Animator and DOTween. Update first serves the earn, interview and
 * error requests held in the STATE_ fields, and it freezes everything while GameLogic.TimeGo is
 * false. Otherwise, once npcActionTime has passed, it tries a random walk inside the lab's X
 * bounds that ends on the puzzle animation. Earn and interview trips run right to earnGoX, play an
 * effect, run back to earnComeX and go idle. Stop comes before each new movement, so a running
 * tween is killed first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class RoleAni : MonoBehaviour
{
    public Transform Role;
    public int STATE_STOP;
    /// <summary>
    /// For earn, error and interview, 1 asks Update to start the action and Action sets 2 while it
    /// runs; Update does nothing else while any of them is 2.
    /// </summary>
    public int STATE_EARN;
    public int STATE_ERROR;
    public int STATE_INTERVIEW;
    /// <summary>
    /// Default walk bounds in local X, replaced in Start by the lab's bounds when the NPC has a
    /// lab.
    /// </summary>
    float leftX = -2.3f;
    float rightX = 1.9f;
    float speedX = 1f;
    float earnGoX = 4.5f;
    float earnComeX = -2f;
    float earnSpeedX = 2.5f;

    int npcId;
    int labId;    
    float posX;
    float time;
    float timekeeping;

    void Idle()
    {
        Role.GetComponent<Animator>().SetTrigger("idle");
    }

    void WalkLeft()
    {
        Role.GetComponent<Animator>().SetTrigger("walkL");
    }

    void WalkRight()
    {
        Role.GetComponent<Animator>().SetTrigger("walkR");
    }

    void Puzzle()
    {
        Role.GetComponent<Animator>().SetTrigger("puzzle");
    }

    void Practice()
    {
        Role.GetComponent<Animator>().SetTrigger("practice");
    }

    void Practice_Big()
    {
        Role.GetComponent<Animator>().SetTrigger("practice_big");
    }

    void RunLeft()
    {
        Role.GetComponent<Animator>().SetTrigger("runL");
    }

    void RunRight()
    {
        Role.GetComponent<Animator>().SetTrigger("runR");
    }

    void Error()
    {
        Role.GetComponent<Animator>().SetTrigger("error");
    }

    void Teleport(int anitype)
    {
        if (anitype == 1)
        {
            Role.GetComponent<Animator>().SetTrigger("teleport");
        }
        else
        {
            Role.GetComponent<Animator>().SetTrigger("teleport2");
        }
    }

    public void UpdateInfo()
    {
        Role.Find("info/name").GetComponent<TextMesh>().text = GameData.Npc.Name[npcId];      
    }

    public void GotoIdle()
    {
        Idle();
    }

    bool CanDoAction()
    {
        if (STATE_STOP == 1) return false;
        // A walk is refused while either practice animation is playing.
        if (Role.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("npc_practice")) return false;
        if (Role.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("npc_practice_big")) return false;
        return true;
    }

    public void Action(int action)
    {
        if (action == 1)
        {
            if (!CanDoAction()) return;
            // Integer Random.Range excludes 100, so this hits about once in 99 frames; until then
            // Update calls Action(1) every frame, since timekeeping resets only on a hit.
            if (UnityEngine.Random.Range(1, 100) == 1)
            {
                timekeeping = 0;
                Stop();
                Move();
            }
        }
        else if (action == 2)
        {
            timekeeping = 0;
            Role.DOPause();
            Stop();
            Practice();
        }
        else if (action == 3)
        {
            Stop();
            Earn_Go();
            STATE_EARN = 2;
        }
        else if (action == 4)
        {
            Stop();
            Error();
            STATE_ERROR = 2;
        }
        else if (action == 5)
        {
            Stop();
            Interview_Go();
            STATE_INTERVIEW = 2;
        }
        else if (action == 6)
        {
            timekeeping = 0;
            Stop();
            Practice_Big();
        }
    }

    void Earn_Go()
    {
        RunRight();
        // The duration is distance over earnSpeedX, measured from GameDefine.SmallSceneX rather
        // than from the NPC's current X.
        float timego = Mathf.Abs(GameDefine.SmallSceneX - earnGoX) / earnSpeedX;
        Role.DOLocalMoveX(earnGoX, timego,false).SetEase(Ease.Linear).OnComplete(Earn_Come);
    }

    void Earn_Come()
    {
        int anitype = 2;
        if (GameLogic.IsEarnBig) anitype = 3;
        Effect.PlayEffect(Role,anitype);       
        RunLeft();
        // The return time is fixed: |4.5 - (-2)| / 2.5 = 2.6 seconds.
        float timego = Mathf.Abs(earnGoX - earnComeX) / earnSpeedX;
        Role.DOLocalMoveX(earnComeX, timego,false).SetEase(Ease.Linear).OnComplete(Stop);
    }

    void Interview_Go()
    {
        RunRight();
        float timego = Mathf.Abs(GameDefine.SmallSceneX - earnGoX) / earnSpeedX;
        Role.DOLocalMoveX(earnGoX, timego, false).SetEase(Ease.Linear).OnComplete(Interview_Come);
    }

    void Interview_Come()
    {
        int anitype = 4;
        if (GameLogic.InterviewSuccess) anitype = 5;
        Effect.PlayEffect(Role, anitype);
        RunLeft();
        float timego = Mathf.Abs(earnGoX - earnComeX) / earnSpeedX;
        Role.DOLocalMoveX(earnComeX, timego, false).SetEase(Ease.Linear).OnComplete(Stop);
    }

    void Move()
    {
        if (!CanDoAction()) return;

        float x1 = leftX;
        float x2 = rightX;

        // An NPC left of 0 walks right to a point in [0, rightX], otherwise left to one in [leftX,
        // 0]. At x = -1 with bounds -2.3 and 1.9 it picks from 0 to 1.9, and reaching 1.5 at speed
        // 1 takes 2.5 seconds.
        if (Role.position.x < 0)
        {
            x1 = 0;
            WalkRight();
        }
        else
        {
            x2 = 0;
            WalkLeft();
        }

        posX = UnityEngine.Random.Range(x1, x2);
        time = Mathf.Abs(posX - Role.position.x) / speedX;
        Invoke("Move_", 0.1f);
    }

    void Move_()
    {
        Role.DOLocalMoveX(posX, time, false).SetEase(Ease.Linear).OnComplete(Complete);
    }

    void Complete()
    {
        Puzzle();
    }

    void Stop()
    {
        Idle();
        // DOKill(false) removes this transform's tweens without completing them, so OnComplete
        // callbacks such as Earn_Come do not run.
        Role.DOKill(false);
    }

    // Use this for initialization
    void Start()
    {
        Role = transform;
        speedX = GameDefine.NpcSpeed;
        npcId = Role.GetComponent<OptionData>().ID;
        labId = GameData.Npc.Lab[npcId];
        // labId -1 means no lab, which keeps the default bounds.
        if (labId > -1)
        {
            leftX = GameConfig.Lab.Pos_leftX[labId];
            rightX = GameConfig.Lab.Pos_rightX[labId];
        }
        UpdateInfo();
    }
    // Update is called once per frame
    void Update()
    {
        if (STATE_EARN == 2) return;
        if (STATE_EARN == 1)
        {
            Action(3);
            return;
        }
        if (STATE_INTERVIEW == 2) return;
        if (STATE_INTERVIEW == 1)
        {
            Action(5);
            return;
        }
        if (STATE_ERROR == 2) return;
        if (STATE_ERROR == 1)
        {
            Action(4);
            return;
        }
        // While time is stopped, the animator and the tweens are frozen; every running frame below
        // resumes both.
        if (GameLogic.TimeGo == false) 
        {
            Role.GetComponent<Animator>().speed = 0;
            Role.DOPause();
            return;
        }
        Role.DOPlay();
        Role.GetComponent<Animator>().speed = 1;
        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.npcActionTime)
        {
            Action(1);
        }
    }

}
