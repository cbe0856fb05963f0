/*
 * Runs the lab-and-world idle simulation from one MonoBehaviour. Update adds up frame time, and
 * every GameDefine.perWorldTime seconds while TimeGo is true it advances GameData's world clock
 * and runs Studying. Studying calls, in a fixed order, the per-tick checks for npc production,
 * research, each npc's energy, study, work and errors, lab devices, human resistance, companies,
 * news, rewards and autosave. Almost all state lives in GameData lists indexed by npc id, lab id,
 * company id or work id, and is read against tables in GameConfig and GameDefine. Start must fill
 * the static scene Transforms (Game, GameUI, Lab, Labs, Npc, WorldMap) before anything else runs,
 * because the static helpers find their UI children through them. Timers are either counts of
 * world ticks, or wall-clock stamps stored as "yyyy-MM-dd HH:mm:ss" strings and compared with the
 * current time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class GameLogic : MonoBehaviour
{
    //场景物体
    public static Transform GameUI, Game, Lab, Npc;
    /// <summary>
    /// Filled in Start from the children of Scene/Lab, skipping the one named back. Each child goes
    /// into the slot given by its OptionData.ID, so the array is indexed by lab id and has room for
    /// three labs.
    /// </summary>
    public static Transform[] Labs;
    /// <summary>
    /// Parent of the company markers. LoadCompany clones its child named company under it, and
    /// RefreshCompany walks all of its children.
    /// </summary>
    public static Transform WorldMap;

    /// <summary>
    /// UICamera and OtherCamera are swapped while the rubbish animation plays. UICamera also
    /// carries the wave and blur scripts that scene changes switch on and off.
    /// </summary>
    public Transform UICamera;
    public Transform OtherCamera;
    public Transform SmallScene;
    /// <summary>
    /// Award is the reward button, whose child time shows the countdown. UI_Restore is the waiting
    /// mask shown during purchases.
    /// </summary>
    public Transform Award;
    public Transform UI_Restore;

    //变量
    public static int viewAD_Award = -1;//表示加钻石 
    /// <summary>
    /// viewAD_Award above uses -1 for idle, 0 for an ad requested and 1 for a reward ready. In
    /// viewAD_Company, -1 means no company ad is pending; otherwise it holds the id of the company
    /// whose waiting time a successful ad should shorten, and ViewAdSuccess sets it back to -1.
    /// </summary>
    public static int viewAD_Company = -1;//表示减少黑科技执行时间
    public static int OpenUICount = 0;//表示ui打开的数量
    public static bool IsGetBigMoney = false, IsEarnBig = false;//大概率产生大金额与大概率收入
    /// <summary>
    /// 0 means the camera shows the labs and 1 the world map; ChangeSceneByCamera and the start-up
    /// path of OpenWorldMap set it.
    /// </summary>
    public static int OpenSceneIndex = 0; //表示当前根据摄像机打开的场景 0实验室 1世界
    public static bool InterviewSuccess = false; //表示是否成功面试,让开始新游戏按钮变化
    /// <summary>
    /// IsManualStudy turns CheckNpcAutoStudy off completely. TimeGo gates Update, so while it is
    /// false no world tick and no Studying call happens.
    /// </summary>
    public static bool IsManualStudy = false, TimeGo = true;
    public static int Ani_GetMoneyNum = 0, Ani_SkillMsg = 0, Ani_Msg = 0;

    //计时器变量
    private float timekeeping;//时间流逝的计时器
    /// <summary>
    /// These counters count world ticks, not seconds: each rises by one per Studying call and is
    /// compared with its GameDefine period.
    /// </summary>
    private float timekeeping_autosave;//自动存档计时器
    private float timekeeping_npcexpadd;//npc加经验计时器
    private float timekeeping_autostudy;//自动学习计时器
    public static string RepairNpc_Time = string.Empty;
    /// <summary>
    /// Rebuilt on each tick. CheckNpc clears it, CheckNpcWork sets it when any npc's work type has
    /// income waiting in its pool, and CheckNpc then writes it to the outside button's tip.
    /// </summary>
    private bool showBtnOutsideTip = false;//外出按钮提示

    //实验室的死亡池Id
    int rubbishLabId = 0;
    //开始初始化
    bool IsCompanyInit = false;
    //广告是否就绪
    public static bool IsVungleReady = true;

    //处理npc生产过程
    void CheckNpcProduceProgress()
    {
        // Runs every tick. While idle (IsProduceNpc 0) it starts a new build by itself once tech
        // 22 is unlocked, the npc count is under the cap and money covers the cost. While building
        // it waits for the wall-clock timer and then calls ProduceNpc.
        if (GameData.Player.IsProduceNpc == 0)
        {
            if (GameData.Player.TechUnlock[22] == 1 && GameData.Npcs.Count < GameDefine.MaxProduceRobotCount && GameData.Player.Money >= GameDefine.ProduceNpcCost)
            {
                if (GameDefine.ProduceNpcCost > GameData.Player.Money)
                {
                    SystemMsg(LanguageBase.GetString(294));
                    return;
                }
                // Money is taken when production starts, not when the npc appears.
                GameData.SetMoney(-GameDefine.ProduceNpcCost);
                GameData.Player.IsProduceNpc = 1;
                // Stored as local time in the same text format as every other stamp here, and
                // later compared by GameData.IsTimeReady.
                GameData.Player.ProduceNpc_Time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//获取当前系统日期和时间
            }
            // The idle tip also shows when the start conditions above fail, so it only means that
            // nothing is being built.
            GameUI.Find("function/img_back/btn_npc/tip").gameObject.SetActive(false);
            GameUI.Find("function/img_back/btn_npc/tip_idle").gameObject.SetActive(true);
        }
        else
        {
            GameUI.Find("function/img_back/btn_npc/tip").gameObject.SetActive(true);
            GameUI.Find("function/img_back/btn_npc/tip_idle").gameObject.SetActive(false);
            // The needed time is worked out again on every tick, so unlocking tech 21 or watching
            // an ad during a build shortens the build already running.
            float needTime = GetProduceNpcTime();
            if (GameData.IsTimeReady(GameData.Player.ProduceNpc_Time, needTime))
            {
                ProduceNpc();
            }
        }
    }

    //设置是否自动学习
    public void SetAutoStudyNpc(bool auto)
    {
        // Stores the flag as 1 or 0. CheckNpcInLab reads it to move a waiting npc into lab 0 by
        // itself.
        if(auto)
        {
            GameData.Player.AutoStudyNpc = 1;
        }
        else
        {
            GameData.Player.AutoStudyNpc = 0;
        }
    }

    //是否自动自动学习
    public static bool IsAutoStudyNpc()
    {
        if (GameData.Player.AutoStudyNpc == 1)
        {
            return true;
        }else
        {
            return false;
        }
    }

    //生产npc
    public static void ProduceNpc()
    {
        // With tech 39 unlocked the prefab is drawn from config entries of npc type 1, otherwise
        // from type 0.
        int prefabId = 0;
        if(GameData.Player.TechUnlock[39] == 1)
            prefabId = GetNpcRandomPrefab(1);
        else
            prefabId = GetNpcRandomPrefab(0);
        CreateNpc(prefabId);
        // Clearing both flags ends the build and lets an ad for production time be watched again
        // for the next one.
        GameData.Player.IsProduceNpc = 0;
        GameData.Player.IsViewAD_ReduceProduceTime = -1;
        SystemTip(LanguageBase.GetString(334));

        //这里不需要刷新Lab界面
        if (Game.GetComponent<UI_NpcList>().thisUI.gameObject.activeSelf 
            && Game.GetComponent<UI_NpcList>().listIndex == 0)
        {
            // Closing and reopening rebuilds the list so the new npc appears. This happens only
            // when the list window is open on its first tab.
            Game.GetComponent<UI_NpcList>().CloseWindow();
            Game.GetComponent<UI_NpcList>().OpenWindow();
        }
    }

    //生成Npc
    public static void CreateNpc(int prefabId)
    {
        //生成id
        int Id = 0;
        // An id is the last id plus one, starting at 0, so with ids 0, 1 and 2 the next is 3.
        if (GameData.Npcs.Count > 0)
        {
            Id = GameData.Npcs[GameData.Npcs.Count - 1] + 1;
        }
        // Every GameData.Npc list below is indexed by npc id, so each must get exactly one entry
        // per call, in step with GameData.Npcs; missing one would shift the data of every later
        // npc.
        GameData.Npcs.Add(Id);

        //生成名字
        string name = GetNpcName(Id);
        GameData.Npc.Name.Add(name);

        //生成prefab路径
        GameData.Npc.PrefabId.Add(prefabId);

        //生成最大能量值
        GameData.Npc.curEnergy.Add((int)GetTechEffect(1));
        // Current and maximum energy both start at GetTechEffect(1), the base maximum plus every
        // unlocked energy tech, so a new npc starts full.
        GameData.Npc.maxEnergy.Add((int)GetTechEffect(1));

        //生成学习进度
        GameData.Npc.curStudy.Add(0);
        // The starting ability that follows is a random value between NpcStartAbility[0] and
        // GetTechEffect(7), so unlocked ability techs raise only the upper end.
        GameData.Npc.maxStudy.Add(GameDefine.baseStudy);

        //初始能力
        GameData.Npc.Ability.Add(UnityEngine.Random.Range(GameDefine.NpcStartAbility[0],GetTechEffect(7)));

        //意识
        GameData.Npc.Consciousness.Add(0);

        //状态
        GameData.Npc.State.Add(0);

        //报错状态
        GameData.Npc.ErrorState.Add(0);

        //是否学习了每个实验室的课程
        GameData.Npc.Lab0Studied.Add(0);
        GameData.Npc.Lab1Studied.Add(0);
        GameData.Npc.Lab2Studied.Add(0);

        //工作
        GameData.Npc.WorkId.Add(-1);
        // -1 in WorkId, WorkPlaceId and WorkState means no job; CheckNpcWork assigns one once the
        // npc's State reaches 2.
        GameData.Npc.WorkPlaceId.Add(-1);
        GameData.Npc.WorkState.Add(-1);
        GameData.Npc.WorkIncome.Add(0);
        GameData.Npc.StartWork_Time.Add(string.Empty);

        //生成所有天赋信息
        int[][] talent = GetNpcTalentLevel();
        // In each row the first column is a level and the second an exp total. Rows not picked by
        // GetNpcTalentLevel stay at level 0 with 0 exp.
        GameData.Npc.Talent0Level.Add(talent[0][0]);
        GameData.Npc.Talent1Level.Add(talent[1][0]);
        GameData.Npc.Talent2Level.Add(talent[2][0]);
        GameData.Npc.Talent3Level.Add(talent[3][0]);
        GameData.Npc.Talent4Level.Add(talent[4][0]);

        GameData.Npc.Talent0Exp.Add(talent[0][1]);
        GameData.Npc.Talent1Exp.Add(talent[1][1]);
        GameData.Npc.Talent2Exp.Add(talent[2][1]);
        GameData.Npc.Talent3Exp.Add(talent[3][1]);
        GameData.Npc.Talent4Exp.Add(talent[4][1]);

        //个性
        int infoId = GetNpcInfo(Id);
        GameData.Npc.InfoId.Add(infoId);

        //天赋升级工作
        GameData.Npc.UpgradeWork_Time.Add(string.Empty);
        GameData.Npc.UpgradeWorkId.Add(-1);

        //公司
        GameData.Npc.CompanyId.Add(-1);
        GameData.Npc.CompanyPostId.Add(-1);
        GameData.Npc.CompanySalary.Add(0);

        //报错冷却
        GameData.Npc.ErrorCoolDown.Add(0);
        //初始npc直接放到实验室
        if (Id == 0)
        {
            // Only the very first npc (id 0) goes straight into lab 0. Every later one waits with
            // Lab -1 until it is moved.
            GameData.Npc.Lab.Add(0);
            GameData.SetNpctoLab(Id, 0, -1);
        }else
        {
            GameData.Npc.Lab.Add(-1);
        }

        //解锁世界按钮
        if (GameData.Npcs.Count > GameDefine.UnlockWorldNeedBotNum)
        {
            // The world button unlocks once the count is above UnlockWorldNeedBotNum; OpenWorldMap
            // uses the same test.
            GameUI.Find("function2/btn_backtoworld/lock").gameObject.SetActive(false);
        }
    }

    //Npc在某一个工作种类中几率
    public static int GetNpcRandomPrefab(int npcType)
    {
        // Collects the config indices whose NpcType matches, then picks uniformly between the
        // first and the last of them, both included, so the matching entries are expected to sit
        // next to each other. With types {0,0,1,1,1} and npcType 1 it returns 2, 3 or 4. At least
        // one entry must match, because the list is read by index.
        List<int> prefabIds = new List<int>();
        for(int i = 0;i < GameConfig.Npc.NpcType.Length;i++)
        {
            if(GameConfig.Npc.NpcType[i] == npcType)
            {
                prefabIds.Add(i);
            }
        }
        return UnityEngine.Random.Range(prefabIds[0], prefabIds[prefabIds.Count - 1] + 1);
    }

    //生成npc信息id
    public static int GetNpcInfo(int npcId)
    {
        // Returns the first configured info id whatever npcId is.
        return GameConfig.NpcInfo.InfoId[0];
    }

    //生成天赋
    public static int[][] GetNpcTalentLevel()
    {
        // Gives one starting talent, or two once tech 39 is unlocked. They are drawn without
        // repeats from the talents whose course is unlocked in StudyUnlock.
        int talentNum = 1;
        if(GameData.Player.TechUnlock[39] == 1)
        {
            talentNum = 2;
        }
        // GetTechEffect(6) is 1 plus the unlocked difficulty techs. The float is truncated, so 2.6
        // gives level 2.
        int level = (int)GetTechEffect(6);//有难度
        List<int> talentIds = new List<int>();
        for(int i = 0; i < GameData.Npc.Talent.Count;i++)
        {
            if (GameData.Player.StudyUnlock[i] == 1)
            {
                talentIds.Add(i);
            }
        }
        //理论等级和经验值
        int[][] talent = new int[][]
        {
            new int[2],
            new int[2],
            new int[2],
            new int[2],
            new int[2]
        };

        for(int i = 0;i < talentNum;i++)
        {
            // When no candidate is left, talent 1 is added as a fallback, so a second draw can
            // pick talent 1 again.
            if(talentIds.Count == 0)
            {
                talentIds.Add(1);
            }
            int j = UnityEngine.Random.Range(0, talentIds.Count);

            talent[talentIds[j]][0] = level;
            // Exp starts at the threshold for leaving the level below. Level 2, for example, gets
            // UpgradeNeedExp[1], the amount SetNpcTalentExp needs to pass to climb from 1 to 2.
            talent[talentIds[j]][1] = GameConfig.Work.UpgradeNeedExp[level - 1];
            // Removing the pick keeps a later draw from choosing the same talent.
            talentIds.RemoveAt(j);
        }
        
        return talent;
    }

    //给npc生成名子
    public static string GetNpcName(int npcId)
    {
        // Pads the one-based number to three digits: id 0 gives D-001, id 41 gives D-042 and id 99
        // gives D-100. From id 999 up the number has four or more digits.
        if(npcId + 1 > 99)
        {
            return "D-" + (npcId + 1).ToString();
        }else if(npcId + 1 > 9)
        {
            return "D-0" + (npcId + 1).ToString();
        }else
        {
            return "D-00" + (npcId + 1).ToString();
        }
    }

    //修改npc名称
    public static void ChangeNpcName(int npcId,string name)
    {
        // Every npc object in the scene refreshes its label, not only the one that was renamed.
        GameData.Npc.Name[npcId] = name;
        foreach (Transform i in Npc)
        {
            i.GetComponent<RoleAni>().UpdateInfo();
        }
    }

    //处理npc回复能量过程
    void EnergyRecover(int npcId)
    {
        // Adds the regen per tick from GetTechEffect(0), truncated to int, so 2.7 becomes 2. The
        // negative call in NpcFinishStudy shows that SetNpcCurEnergy takes an amount to add.
        GameData.SetNpcCurEnergy(npcId, (int)GetTechEffect(0));
        int labId = GameData.Npc.Lab[npcId];
        RefreshNpcEnergy(npcId, labId);
    }

    //刷新Npc能量
    void RefreshNpcEnergy(int npcId, int labId)
    {
        // Npcs outside any lab (Lab -1) have no slider to update.
        if(labId == -1)
        {
            return;
        }
        Labs[labId].Find("Canvas/npc/energy/Slider").GetComponent<Slider>().value = (float)GameData.Npc.curEnergy[npcId] / (float)GameData.Npc.maxEnergy[npcId];
    }

    //刷新实验室Npc的学习进度
    void CheckNpcStudy()
    {
        // Children whose OptionData.ID is negative are skipped. The others refresh the study
        // slider of the lab that GameData records for them.
        foreach (Transform i in Npc)
        {
            int npcId = i.GetComponent<OptionData>().ID;
            if(npcId > -1)
            {
                int labId = GameData.Npc.Lab[npcId];
                RefreshNpcStudy(npcId, labId);
            }
            
        }
    }

    //刷新实验室的npc Study
    public static void RefreshNpcStudy(int npcId, int labId)
    {
        if (labId == -1)
        {
            return;
        }
        
        // Clamped to 1 because stored study can pass the maximum; NpcFinishStudy can add a whole
        // maxStudy at once.
        float progress = Mathf.Min(1,GameData.Npc.curStudy[npcId] / GameData.Npc.maxStudy[npcId]);
        // A finished lab shows a full bar whatever the stored progress is.
        if(GameData.Npc.LabStudiedMark[labId][npcId] == 1)
        {
            progress = 1;
        }
        Labs[labId].Find("Canvas/npc/study/Slider").GetComponent<Slider>().value = progress;
    }

    //Npc完成学习课程
    public static void NpcFinishStudy(int npcId, int studyId,bool isGetGem)
    {
        //处理进度
        float progress = GameConfig.Study.Progress[studyId];
        // Applies one finished course. EffectType 0 to 4 adds exp to that talent, 5 adds ability
        // and 6 adds consciousness. The study bar then moves by the course's Progress, or by
        // enough to fill it when the npc has nothing left to gain. A normal or big effect plays
        // over the npc, and when isGetGem is set the npc's energy is turned into gems.
        int addType = GameConfig.Study.EffectType[studyId];
        bool isBig = false;
        float addValue = 0;
        string showAddValue = string.Empty; 

        // Tech 28 raises the talent level cap and also adds its effect to the device rate below.
        int doctorTechId = 28; //博士
        if(addType < 5 && addType > -1)
        {
            //处理增加天赋经验
            addValue = GameConfig.Study.Effect[studyId] * UnityEngine.Random.Range(1, 1.3f);

            int maxLevel = GameDefine.MaxStudyLevel;
            if (GameData.Player.TechUnlock[doctorTechId] == 1)
            {
                maxLevel = GameDefine.MaxStudyLevel_Tech;
            }
            // At or above the level cap the gain drops to a fifth. Otherwise a roll above
            // StudyBigProb[1] multiplies it by StudyBigFactor and marks it big.
            if(GameData.Npc.Talent[addType][npcId] >= maxLevel)
            {
                addValue *= 0.2f;
            }else if(UnityEngine.Random.Range(0, GameDefine.StudyBigProb[0]) > GameDefine.StudyBigProb[1])
            {
                addValue *= GameDefine.StudyBigFactor;
                isBig = true;
            }
            //计算设备的加成
            float rate = 1;
            // Device 4 sets the rate, and device 9, counted only when 4 is finished, replaces it
            // with its own factor instead of stacking. Tech 28 then adds its effect, so a rate of
            // 1.5 with an effect of 0.2 gives 1.7.
            if (GameData.Player.LabBuild_Time[4] == "finish")
            {
                rate = GameDefine.LabDeviceEffect_AddStudyFactor;
                if(GameData.Player.LabBuild_Time[9] == "finish")
                {
                    rate = GameDefine.LabDeviceEffect_AddStudyFactor2;
                }
            }
            if (GameData.Player.TechUnlock[doctorTechId] == 1)
            {
                rate += GameConfig.Technology.Effect[doctorTechId];
            }
            addValue *= rate;
            // SetNpcTalentExp applies another roll of 0.9 to 1.1. With Effect 100, a draw of 1.2
            // and a rate of 1.5, the popup shows 180 and the npc gains 162 to 198.
            SetNpcTalentExp(npcId, addType, (int)addValue);
            showAddValue = addValue.ToString("f0");
        }else if(addType == 5)
        {
            //处理能力值
            addValue = GameConfig.Study.Effect[studyId] * UnityEngine.Random.Range(0.8f, 1.2f);
            // An npc already at or above this course's Effect2 gets a tenth of the gain. Otherwise
            // a draw above 1.1 times Effect, the top part of the 0.8 to 1.2 range, counts as big.
            if (GameData.Npc.Ability[npcId] >= GameConfig.Study.Effect2[studyId])
            {
                addValue *= 0.1f;
            }else if(addValue > GameConfig.Study.Effect[studyId] * 1.1f)
            {
                isBig = true;
            }
            //计算设备的加成
            if (GameData.Player.LabBuild_Time[10] == "finish") {
                // Device 10 multiplies ability gains.
                addValue *= GameDefine.LabDeviceEffect_AddStudyFactor3;
            }
            // SetNpcAbility clamps at maxNpcAbility and returns the amount really added, so the
            // popup never shows more than was gained.
            showAddValue = SetNpcAbility(npcId, addValue).ToString("f3");

            if(GameData.Npc.Ability[npcId] >= GameDefine.maxNpcAbility)
            {
                // At maximum ability, and likewise at maximum consciousness below, the step
                // becomes whatever is left to fill the bar, so the course counts as complete.
                progress = GameData.Npc.maxStudy[npcId] - GameData.Npc.curStudy[npcId];
            }

        }else if(addType == 6)
        {
            //处理意识
            addValue = UnityEngine.Random.Range(GameConfig.Study.Effect[studyId], GameConfig.Study.Effect2[studyId]);
            // A draw counts as big only when it is above both 100 and 80% of Effect2.
            if ( addValue >100 && addValue > GameConfig.Study.Effect2[studyId] * 0.8f)
            {
                isBig = true;
            }
            SetNpcConsciousness(npcId, addValue);

            showAddValue = addValue.ToString("f0");
            if (GameData.Npc.Consciousness[npcId] >= GameDefine.maxNpcConsciousness)
            {
                progress = GameData.Npc.maxStudy[npcId] - GameData.Npc.curStudy[npcId];
            }
            // Consciousness is one of the goal types, so goals are checked again at once.
            CheckGoal();
        }

        // When the lab's completion test passes, a whole maxStudy is added; RefreshNpcStudy clamps
        // the shown value to 1.
        if (CheckCurStudyDone(npcId))
        {
            progress = GameData.Npc.maxStudy[npcId];
        }

        //刷新学习进度
        GameData.SetNpcCurStudy(npcId, progress);

        //显示特效
        GameObject effectObj = null;
        // The effect is attached to the first scene object with this npc's id. If there is none,
        // no effect, sprite or refresh happens.
        foreach (Transform i in Npc)
        {
            if (npcId == i.GetComponent<OptionData>().ID)
            {
                if (isBig)
                {
                    effectObj = Effect.PlayEffect2(i, 7);
                }else
                {
                    effectObj = Effect.PlayEffect2(i, 6);
                }
                
                break;
            }
        }
        if(effectObj != null)
        {
            // The course icon is turned into a sprite each time the effect plays.
            Texture2D tex = (Texture2D)Resources.Load(GameConfig.Study.effectIconPath[studyId]);
            Sprite sprite = Sprite.Create(tex, new Rect(new Vector2(0, 0), new Vector2(tex.width, tex.height)), new Vector2(0.5f, 0.5f));
            effectObj.transform.Find("img").GetComponent<SpriteRenderer>().sprite = sprite;
            effectObj.transform.Find("img/txt").GetComponent<TextMesh>().text = "+" + showAddValue;

            // The lab slider and buttons are refreshed only when an effect object was found.
            RefreshNpcStudy(npcId, GameData.Npc.Lab[npcId]);
            RefreshLabUI();
        }

        //处理收益
        if(isGetGem)
        {
            int getGem = 0, costEnergy = 0;
            // Energy is spent in whole gem units. With 250 energy and 100 per gem the npc pays
            // 200, keeps 50 and earns 2; with 100 or less all energy is spent for none.
            // StudyingGetMinGem is added in both cases.
            if (GameData.Npc.curEnergy[npcId] > GameDefine.StudyingGetOneGemCostEnergy)
            {
                getGem = GameData.Npc.curEnergy[npcId] / GameDefine.StudyingGetOneGemCostEnergy;
                costEnergy = GameDefine.StudyingGetOneGemCostEnergy * getGem;
            }else
            {
                costEnergy = GameData.Npc.curEnergy[npcId];
            }
            GameData.SetNpcCurEnergy(npcId, -costEnergy);//减去npcj能量
            getGem += GameDefine.StudyingGetMinGem;
            GameData.SetGem(getGem);
            //给出提示
            string tip = string.Format(LanguageBase.GetString(335), GameData.Npc.Name[npcId], getGem);
            SystemMsg(tip);
        }
    }

    //检查实验室的Npc是否完成学习课程
    public static bool CheckCurStudyDone(int npcId)
    {
        // Lab 0 is done when every talent is at least level 2. Lab 1 is done when ability reaches
        // Effect2 of the highest unlocked ability course, found along the chain 5, 6, 7, 8, where
        // each step counts only if the one before it is unlocked. Any other lab, lab 2 included,
        // never reports done here.
        int labId = GameData.Npc.Lab[npcId];
        if(labId == 0)
        {
            bool done = true;
            for (int i = 0; i < GameData.Npc.Talent.Count; i++)
            {
                if (GameData.Npc.Talent[i][npcId] < 2)
                {
                    done = false;
                    break;
                }
            }
            if(done)
            {
                return true;
            }
        }else if(labId == 1)
        {
            float effect2 = GameConfig.Study.Effect2[5];
            if (GameData.Player.StudyUnlock[6] == 1)
            {
                effect2 = GameConfig.Study.Effect2[6];
                if (GameData.Player.StudyUnlock[7] == 1)
                {
                    effect2 = GameConfig.Study.Effect2[7];
                    if(GameData.Player.StudyUnlock[8] == 1)
                    {
                        effect2 = GameConfig.Study.Effect2[8];
                    }
                }
            }
            if (GameData.Npc.Ability[npcId] >= effect2)
            {
                return true;
            }
        }
        return false;

    }

    //分配工种
    public static void SetNpcWork(int npcId,int workId)
    {
        // Assigns the job and a random workplace, restarts the work timer through NpcGotoWork and
        // checks goals again, since npcs per work type are a goal type.
        GameData.Npc.WorkId[npcId] = workId;
        GameData.Npc.WorkPlaceId[npcId] = GetNpcWorkPlace(npcId);
        NpcGotoWork(npcId);
        SystemMsg(LanguageBase.GetString(321));
        CheckGoal();
    }

    //获取工位
    public static int GetNpcWorkPlace(int npcId)
    {
        Debug.Log(npcId);
        // Picks uniformly from 0 to maxWorkPlace - 1; npcId is only logged.
        return UnityEngine.Random.Range(0, GameDefine.maxWorkPlace);//返回一个随机的工位
    }

    //前往工作
    public static void NpcGotoWork(int npcId)
    {
        // WorkState 0 means working. The start stamp is what CheckNpcWork times against
        // GetNpcWorkNeedTime, and the outside window is refreshed if it is shown.
        GameData.Npc.WorkState[npcId] = 0;
        GameData.Npc.ErrorState[npcId] = 0;
        GameData.Npc.StartWork_Time[npcId] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        if (Game.GetComponent<UI_Outside>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_Outside>().UpdateUI();
        }
    }


    //获取npc工作收入
    int GetNpcIncome(int npcId)
    {
        //基础收入
        float baseIncome = 0;
        // Sums pay over every talent whose level is above 0 and below EarnMoney.Length: the full
        // EarnMoney[level] for the assigned job and half for other talents, each with its own roll
        // of 0.9 to 1.1. A job talent paying 100 plus one other paying 20 gives a base of about
        // 110.
        for (int i = 0; i < GameData.Npc.Talent.Count; i++)
        {
            int level = GameData.Npc.Talent[i][npcId];
            if (level > 0 && level < GameConfig.Work.EarnMoney.Length)
            {
                if (GameData.Npc.WorkId[npcId] == i)//当npc是所学范畴
                {
                    baseIncome += UnityEngine.Random.Range(0.9f, 1.1f) * GameConfig.Work.EarnMoney[level];
                }
                else//npc不是所学范畴
                {
                    baseIncome += 0.5f * UnityEngine.Random.Range(0.9f, 1.1f) * GameConfig.Work.EarnMoney[level];
                }
            }
        }
        //多倍收益
        if (UnityEngine.Random.Range(0, GameDefine.BigIncomeProb[0]) > GameDefine.BigIncomeProb[1])
        {
            // A roll above BigIncomeProb[1] multiplies the whole base by BigIncomeFactor.
            baseIncome *= GameDefine.BigIncomeFactor;
        }
        //职位定级
        int techId = 38;
        // Tech 38 multiplies by its full effect. Without it, enough shares in its company give the
        // partial factor (Effect - 1) * HalfBlackTechFactor + 1, so an Effect of 1.5 with a factor
        // of 0.5 gives 1.25.
        if (GameData.Player.TechUnlock[techId] == 1)
        {
            baseIncome *= GameConfig.Technology.Effect[techId];
        }else if(CanGetHalfBlackTechEffect(GameConfig.Technology.CompanyId[techId]))
        {
            baseIncome *= (GameConfig.Technology.Effect[techId] - 1) * GameDefine.HalfBlackTechFactor + 1;
        }
        //人类阻力
        int humanReplyLevel = GameData.World.HumanReplyLevel[GameData.Npc.WorkId[npcId]];
        float rate = 1;
        // Human resistance cuts income by HumanReplyEffect at the job's current level, so 0.2
        // leaves 80%. A level outside the table leaves income as it is. The product is truncated
        // to int.
        if(humanReplyLevel >= 0 && humanReplyLevel < GameConfig.Human.HumanReplyEffect.Length)
        {
            rate = 1 - GameConfig.Human.HumanReplyEffect[humanReplyLevel];
        }
        return (int)(baseIncome * rate);
    }

    //完成工作一个循环
    void NpcFinishWork(int npcId)
    {
        // WorkState 1 marks a finished cycle. The income is stored for the npc and added to the
        // pool for its work type, which ObtainWorkIncome pays out later.
        GameData.Npc.WorkState[npcId] = 1;
        GameData.Npc.WorkIncome[npcId] = GetNpcIncome(npcId);
        GameData.World.WorkIncome[GameData.Npc.WorkId[npcId]] += GameData.Npc.WorkIncome[npcId];

        // A work error (ErrorState 2) is rolled only while no RobotNoError effect is active and
        // consciousness is below the cap. On an error the npc stops instead of starting again, and
        // CheckNpcWork skips it while ErrorState is above 0.
        if (GameData.Player.RobotNoError == string.Empty && GameData.Npc.Consciousness[npcId] < GameDefine.maxNpcConsciousness && UnityEngine.Random.Range(0, GameDefine.NpcErrorProb[0]) > GetTechEffect(5))
        {
            GameData.Npc.ErrorState[npcId] = 2;
        }else
        {
            NpcGotoWork(npcId);
        }
    }

    //获得工作收益
    public static void ObtainWorkIncome(int workId)
    {
        // Moves a work type's whole pool into money and the monthly total, then empties it. An
        // empty or negative pool does nothing.
        if (GameData.World.WorkIncome[workId] <= 0)
        {
            return;
        }

        GameData.SetMoney(GameData.World.WorkIncome[workId]);
        GameData.SetMonthMoney(GameData.World.WorkIncome[workId]);
        GameData.World.WorkIncome[workId] = 0;
    }

    //检查未完成的天赋升级工作
    void CheckNpcUpgradeWork(int npcId)
    {
        // Completes a timed talent upgrade once UpgradeWorkTime has passed since it started. Exp
        // is set to the current level's threshold, and the level rises by one unless it is already
        // the top index. The job fields are then cleared and any open list, outside or detail
        // window is refreshed.
        if (GameData.Npc.UpgradeWorkId[npcId] > -1 && GameData.IsTimeReady(GameData.Npc.UpgradeWork_Time[npcId], GameDefine.UpgradeWorkTime))
        {
            int workId = GameData.Npc.UpgradeWorkId[npcId];
            int level = GameData.Npc.Talent[workId][npcId];
            GameData.Npc.TalentExp[workId][npcId] = GameConfig.Work.UpgradeNeedExp[level];
            if (level < GameConfig.Work.UpgradeNeedExp.Length - 1)
            {
                GameData.Npc.Talent[workId][npcId] += 1;
            }
            GameData.Npc.UpgradeWorkId[npcId] = -1;
            GameData.Npc.UpgradeWork_Time[npcId] = string.Empty;

            if (Game.GetComponent<UI_NpcList>().thisUI.gameObject.activeSelf)
            {
                Game.GetComponent<UI_NpcList>().UpdateList();
            }
            if (Game.GetComponent<UI_Outside>().thisUI.gameObject.activeSelf)
            {
                Game.GetComponent<UI_Outside>().UpdateUI();
            }
            if (Game.GetComponent<UI_NpcDetail>().thisUI.gameObject.activeSelf
                && Game.GetComponent<UI_NpcDetail>().curNpcId == npcId)
            {
                Game.GetComponent<UI_NpcDetail>().UpdateDetail();
            }
            SystemMsg_Skill(string.Format(LanguageBase.GetString(336), GameData.Npc.Name[npcId], LanguageBase.GetString(GameConfig.Work.TypeNameId[workId])));
        }
    }

    //给Npc天赋增加经验
    public static void SetNpcTalentExp(int npcId,int talent,int baseExp)
    {
        // Talent -1 means no talent, and a talent at the top index (UpgradeNeedExp.Length - 1)
        // gains nothing.
        if(talent == -1)
        {
            return;
        }
        if(GameData.Npc.Talent[talent][npcId] >= GameConfig.Work.UpgradeNeedExp.Length - 1)
        {
            return;
        }
        // The roll of 0.9 to 1.1 is truncated, so a base of 10 adds 9 to 11.
        int addExp = (int)(UnityEngine.Random.Range(0.9f,1.1f) * baseExp);

        GameData.Npc.TalentExp[talent][npcId] += addExp;
        // The level rises when exp is strictly above the current level's threshold, and by at most
        // one level per call even when the gain would cover several.
        if (GameData.Npc.TalentExp[talent][npcId] > GameConfig.Work.UpgradeNeedExp[GameData.Npc.Talent[talent][npcId]])
        {
            GameData.Npc.Talent[talent][npcId] += 1;
            // A pending timed upgrade for the same talent is dropped, since exp has already
            // reached the level.
            if(GameData.Npc.UpgradeWorkId[npcId] == talent)
            {
                GameData.Npc.UpgradeWorkId[npcId] = -1;
            }
            string tip = string.Empty;
            // Reaching level 1 uses the new-skill text (337); later levels use the level-up text
            // (336).
            if (GameData.Npc.Talent[talent][npcId] == 1)
            {
                tip = LanguageBase.GetString(337);
            }
            else
            {
                tip = LanguageBase.GetString(336);
            }
            if(Game.GetComponent<UI_NpcDetail>().thisUI.gameObject.activeSelf
                && Game.GetComponent<UI_NpcDetail>().curNpcId == npcId)
            {
                Game.GetComponent<UI_NpcDetail>().UpdateDetail();
            }
            SystemMsg_Skill(string.Format(tip, GameData.Npc.Name[npcId], LanguageBase.GetString(GameConfig.Work.TypeNameId[talent])));
        }
    }

    //给Npc增加能力值
    public static float SetNpcAbility(int npcId, float add)
    {
        // Returns the amount really added: with ability 4.8, an add of 0.5 and a maximum of 5,
        // ability becomes 5 and the return is 0.2.
        float old = GameData.Npc.Ability[npcId];
        GameData.Npc.Ability[npcId] += add;
        if (GameData.Npc.Ability[npcId] > GameDefine.maxNpcAbility)
        {
            GameData.Npc.Ability[npcId] = GameDefine.maxNpcAbility;
            return GameDefine.maxNpcAbility - old;
        }
        return add;
    }

    //给Npc增加意识
    public static void SetNpcConsciousness(int npcId, float add)
    {
        GameData.Npc.Consciousness[npcId] += add;

        // Every call that ends at or above maxNpcConsciousness clamps the value, counts one more
        // maxed npc and awakens it through SetNpcAwake.
        if(GameData.Npc.Consciousness[npcId] >= GameDefine.maxNpcConsciousness)
        {
            GameData.Npc.Consciousness[npcId] = GameDefine.maxNpcConsciousness;
            GameData.Player.MaxConsciousnessNpcNum += 1;

            //意识满后天赋升级到顶，技能点满
            SetNpcAwake(npcId);
        }
        // Keeps the highest consciousness any npc has reached; GetOneGoalProgress and the world
        // info panel read it.
        if(GameData.Player.MaxConsciousness < GameData.Npc.Consciousness[npcId])
        {
            GameData.Player.MaxConsciousness = GameData.Npc.Consciousness[npcId];
        }

    }

    //Npc强制天赋升级到顶,以及技能点满
    public static void SetNpcAwake(int npcId)
    {
        for (int i = 0; i < GameConfig.Work.TypeNameId.Length; i++)
        {
            // Each talent is set to the top index, and its exp to the threshold of the index just
            // below, which is the amount SetNpcTalentExp needs for the last step.
            GameData.Npc.Talent[i][npcId] = GameConfig.Work.UpgradeNeedExp.Length - 1;
            GameData.Npc.TalentExp[i][npcId] = GameConfig.Work.UpgradeNeedExp[GameConfig.Work.UpgradeNeedExp.Length - 2];
        }
        GameData.Npc.Ability[npcId] = GameDefine.maxNpcAbility;
        SystemMsg_Skill(string.Format(LanguageBase.GetString(537), GameData.Npc.Name[npcId]));
    }


    //检查npc状态
    void CheckNpcState(int npcId)
    {
        // An npc in a lab error (ErrorState 1) makes no progress until the error is cleared
        // elsewhere.
        if(GameData.Npc.ErrorState[npcId] == 1)
        {
            return;
        }
        // Npcs in State 1 gain perAddStudy on each tick, and their lab view is refreshed.
        if (GameData.Npc.State[npcId] == 1)
        {
            GameData.SetNpcCurStudy(npcId, GameDefine.perAddStudy);
            RefreshNpcStudy(npcId, GameData.Npc.Lab[npcId]);
            RefreshLabUI();
        }

        // No lab error is rolled before the guide passes GuideIndex_02, after lab 2 is completed,
        // or while RobotNoError is set.
        if (GameData.Player.GuideTipIndex <= GameDefine.GuideIndex_02)
        {
            return;
        }
        if (GameData.Npc.LabStudiedMark[2][npcId] == 1)
            return;

        if (GameData.Player.RobotNoError != string.Empty)
        {
            return;
        }
        // The roll needs ErrorCoolDown at exactly 0, which CheckNpcErrorCoolDown gives on one tick
        // per cycle. Raising GetTechEffect(4) toward NpcErrorProb[0] leaves less room for a draw
        // above it.
        if (GameData.Npc.State[npcId] == 1 && GameData.Npc.ErrorCoolDown[npcId] == 0 && UnityEngine.Random.Range(0, GameDefine.NpcErrorProb[0]) > GetTechEffect(4))
        {
            GameData.Npc.ErrorState[npcId] = 1;
            // Setting the cooldown and the scene object's STATE_ERROR shows the error marker at
            // once.
            GameData.Npc.ErrorCoolDown[npcId] = GameDefine.NpcErrorCoolDown;
            //刷新实验室的npc报错提示
            foreach(Transform i in Npc)
            {
                if(i.GetComponent<OptionData>().ID == npcId)
                {
                    i.GetComponent<RoleAni>().STATE_ERROR = 1;
                    break;
                }
            }
        }
    }

    //timer，检查npc报错冷却时间
    void CheckNpcErrorCoolDown()
    {
        // Counts each npc's cooldown down by one per tick and refills it when it is 0, so with
        // NpcErrorCoolDown 3 the values run 2, 1, 0, 2, 1, 0. CheckNpcState runs later in the same
        // CheckNpc call, so it sees 0 on one tick in each cycle.
        for (int i = 0; i < GameData.Npc.ErrorCoolDown.Count; i++)
        {
            if (GameData.Npc.ErrorCoolDown[i] == 0)
            {
                GameData.Npc.ErrorCoolDown[i] = GameDefine.NpcErrorCoolDown;
            }
            if (GameData.Npc.ErrorCoolDown[i] > 0)
            {
                GameData.Npc.ErrorCoolDown[i]--;
            }
            if (GameData.Npc.ErrorCoolDown[i] < 0)
            {
                GameData.Npc.ErrorCoolDown[i] = 0;
            }
        }
    }

    //timer，检查Npc
    void CheckNpc()
    {
        // Cooldowns first, then per npc: exp, energy, timed upgrades, work, lab placement and lab
        // state. Pools are paid out after that, and the lottery timer is checked last.
        CheckNpcErrorCoolDown();

        showBtnOutsideTip = false;//每帧判断一次世界按钮红色提示，以便在不同关卡解锁工种启用
        bool checkExpAdd = false;
        // perNpcExpAddTime counts ticks; all npcs gain talent exp together on the tick the counter
        // reaches it.
        timekeeping_npcexpadd += 1;
        if(timekeeping_npcexpadd >= GameDefine.perNpcExpAddTime)
        {
            timekeeping_npcexpadd = 0;
            checkExpAdd = true;
        }
        foreach (int i in GameData.Npcs)
        {
            //运用经验的npc
            if(checkExpAdd)
                CheckNpcExpAdd(i);

            //回复能量
            EnergyRecover(i);

            //检查天赋升级工作
            CheckNpcUpgradeWork(i);

            //检查工作
            CheckNpcWork(i);

            //检查Npc是否在实验室
            CheckNpcInLab(i);

            //检查Npc状态
            CheckNpcState(i);
        }

        //处理工作收益
        for (int workId = 0; workId < GameConfig.Work.TypeNameId.Length; workId++)
        {
            bool canAdd = false;
            // A work type's pool is paid out by itself only once tech 23 + workId is unlocked;
            // otherwise it keeps growing. The outside tip was already set from the pools before
            // this payout, so it shows for this tick either way.
            if (GameData.Player.TechUnlock[23 + workId] == 1)
            {
                canAdd = true;
            }
            if (canAdd)
            {
                ObtainWorkIncome(workId);
            }
        }


        //刷新实验室按钮
        GameUI.Find("function2/btn_outside/tip").gameObject.SetActive(showBtnOutsideTip);

        //检查抽奖按钮红点
        if (GameData.Player.Chou_Time != string.Empty && GetRealTimeLong(GameData.Player.Chou_Time) >= GameDefine.ChouTime)
        {
            // When the lottery cooldown ends, the stamp is cleared, and CheckCanChou shows its
            // badge again if there are enough gems.
            GameData.Player.Chou_Time = string.Empty;
            CheckCanChou();
        }
    }

    /// <summary>
    /// Sends the npc back to State 0 with no job and no errors. If it held a company post, the
    /// company's npc slot, state and both timers are cleared too. The world map and any open
    /// outside or company window are then refreshed. WorkIncome is set to -1 here, while CreateNpc
    /// starts it at 0.
    /// </summary>
    public static void SetNpcRebuilding(int npcId)
    {
        GameData.Npc.State[npcId] = 0;
        GameData.Npc.ErrorState[npcId] = 0;
        GameData.Npc.WorkId[npcId] = -1;
        GameData.Npc.WorkPlaceId[npcId] = -1;
        GameData.Npc.WorkState[npcId] = -1;
        GameData.Npc.WorkIncome[npcId] = -1;
        if(GameData.Npc.CompanyId[npcId] > -1)
        {
            int comId = GameData.Npc.CompanyId[npcId];
            GameData.World.CompanyRobotId[comId] = -1;
            GameData.World.CompanyRobotState[comId] = -1;
            GameData.World.StartGetCompanyBlackTechTime[comId] = string.Empty;
            GameData.World.StartIntoCompanyLeaderTime[comId] = string.Empty;
            GameData.Npc.CompanyId[npcId] = -1;
            GameData.Npc.CompanyPostId[npcId] = -1;
            GameData.Npc.CompanySalary[npcId] = 0;
        }
        RefreshCompany();
        if(Game.GetComponent<UI_Outside>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_Outside>().UpdateUI();
        }
        if(Game.GetComponent<UI_Company>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_Company>().UpdateUI();
        }

    }


    //刷新所有实验室
    void RefreshAllLab()
    {
        // Builds the scene objects for every lab slot that holds an npc. InitScene calls it when
        // the scene loads.
        for (int i = 0; i < GameData.Lab.NpcId.Length; i++)
        {
            if (GameData.Lab.NpcId[i] != -1)
            {
                CreateNpcInLab(GameData.Lab.NpcId[i], GameData.Npc.Lab[GameData.Lab.NpcId[i]]);
            }
        }
        RefreshLabUI();
    }

    //在某一个实验室生成NPC
    //实验室0新建对应一个Npc
    //其他实验室，Npc就移进来
    void CreateNpcInLab(int npcId, int labId)
    {
        //生成Npc
        GameObject Prefab = Resources.Load<GameObject>(GameConfig.Npc.prefabPath[GameData.Npc.PrefabId[npcId]]);
        // The prefab path comes from the npc's PrefabId. The object is placed under the Npc
        // container, which is where the loops over Npc look for it by id.
        GameObject tempNpc = Instantiate(Prefab);
        tempNpc.transform.SetParent(Npc.transform, false);

        //设置Npc的id
        tempNpc.GetComponent<OptionData>().ID = npcId;
        // The touch index is the npc id plus 1000.
        tempNpc.GetComponent<Touch2D>().index = npcId + 1000;

        NpcMove(tempNpc.transform, labId);//移动到指定位置
        // A lab error kept in the save is shown again on the new object.
        if (GameData.Npc.ErrorState[npcId] == 1)
        {
            tempNpc.GetComponent<RoleAni>().STATE_ERROR = 1;
        }
    }

    //刷新实验室Npc,移动刷新
    //labId > -1,只是移动Npc
    //labId == -1,删除Npc
    //labId == 0,新生成Npc，这个判断在移动NPC的地方
    void RefreshLabNpc(int npcId, int labId)
    {
        // labId 0 always spawns a new object, so it should only be used for an npc that has none
        // yet. Above 0 the existing object is moved, and below 0 it is destroyed. Negative npc ids
        // are ignored.
        if (npcId < 0)
        {
            return;
        }
        if (labId == 0)//新生成Npc
        {
            CreateNpcInLab(npcId, labId);
        }
        else if (labId > 0)//移动Npc
        {
            foreach (Transform i in Npc)
            {
                if(i.GetComponent<OptionData>().ID == npcId)
                {
                    NpcMove(i, labId);
                    break;
                }
            }
        }
        else//删除Npc
        {
            foreach (Transform i in Npc)
            {
                if (i.GetComponent<OptionData>().ID == npcId)
                {
                    Destroy(i.gameObject);
                    break;
                }
            }
        }
        RefreshLabUI();
    }

    public static bool IsShowNextBtn(int labId)
    {
        // The next-lab button shows only when the lab holds an npc that has completed it.
        int npcId = GameData.Lab.NpcId[labId];
        if(npcId > -1 && GameData.Npc.LabStudiedMark[labId][npcId] == 1)
        {
            return true;
        }
        return false;
    }

    //刷新实验室界面
    public static void RefreshLabUI()
    {
        // Redraws every lab: its name, the npc panel with its study bar, the lab buttons when
        // unlocked, and the next button.
        foreach (Transform i in Labs)
        {
            int labId = i.GetComponent<OptionData>().ID;
            int npcId = GameData.Lab.NpcId[labId];

            //实验室名称
            i.Find("Canvas/img_name/name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Lab.NameId[labId]);

            //放入npc按钮
            if (npcId > -1)
            {
                i.Find("Canvas/npc").gameObject.SetActive(true);
                //刷新学习进度
                RefreshNpcStudy(npcId, labId);
                
            }
            else
            {
                i.Find("Canvas/npc").gameObject.SetActive(false);
            }

            //实验室按钮
            if (GameData.Lab.Unlock[labId] == 1)
            {
                i.Find("Canvas/lab").gameObject.SetActive(true);
            }
            else
            {
                i.Find("Canvas/lab").gameObject.SetActive(false);
            }

            //下一关按钮
            i.Find("Canvas/btn_next").gameObject.SetActive(IsShowNextBtn(labId));

            // Lab 0 shows the produce button only when the first count from GameData.GetNpcNum()
            // is 0, the lab is empty and nothing is being built.
            if (labId == 0)
            {
                //生产按钮
                if (GameData.GetNpcNum()[0] == 0 && npcId == -1 && GameData.Player.IsProduceNpc == 0)
                {
                    i.Find("Canvas/btn_produce").gameObject.SetActive(true);
                }
                else
                {
                    i.Find("Canvas/btn_produce").gameObject.SetActive(false);
                }
            }

        }
    }

    //刷新实验室的锁定状态
    public static void RefreshLabLockState()
    {
        // Labs[labId] is the same Transform as i, since Labs is indexed by the same OptionData.ID.
        foreach (Transform i in Labs)
        {
            int labId = i.GetComponent<OptionData>().ID;
            if (GameData.Lab.Unlock[labId] == 1)
            {
                Labs[labId].Find("img_black").gameObject.SetActive(false);
                Labs[labId].Find("img_lock").gameObject.SetActive(false);
            }
            else
            {
                Labs[labId].Find("img_black").gameObject.SetActive(true);
                Labs[labId].Find("img_lock").gameObject.SetActive(true);
            }
        }
    }

    //解锁新实验室
    public static void UnLockLab(int index)
    {
        // The data flag is set first so that RefreshLabLockState, which reads it, removes the
        // overlay.
        GameData.Lab.Unlock[index] = 1;
        RefreshLabLockState();
        string labName = LanguageBase.GetString(GameConfig.Lab.NameId[index]);
        SystemTip(labName + LanguageBase.GetString(338));
    }

    void CheckNpcInLab(int npcId)
    {
        // A waiting npc (State 0) is moved into lab 0 when that lab is empty and auto study is on.
        // It arrives with oldLab -1, so a new scene object is created for it.
        if (GameData.Npc.State[npcId] == 0)//学习者
        {
            if(GameData.Lab.NpcId[0]== -1 && GameData.Player.AutoStudyNpc == 1)
            {
                NpcMovetoLab(npcId, 0, -1);
            }

        }else if(GameData.Npc.State[npcId] == 1)//工作者
        {
            int labId = GameData.Npc.Lab[npcId];

            if (labId == 2)//终点的npc不自动下班
            {
                if (GameData.Npc.LabStudiedMark[labId][npcId] == 1)
                {
                }
            }
            else if(GameData.Npc.LabStudiedMark[labId][npcId] == 1)
            {
                if (GameData.Lab.NpcId[labId + 1] == -1)
                {
                }
            }
        }
    }

    //点击了按钮，npc移入实验室
    public void NpcMovetoLab_BtnClick(GameObject btn)
    {
        // The button holds the source lab in ID2 and the target lab in ID; an empty source does
        // nothing.
        int oldLab = btn.GetComponent<OptionData>().ID2;
        int newLab = btn.GetComponent<OptionData>().ID;
        int npcId = GameData.Lab.NpcId[oldLab];
        if (npcId < 0)
        {
            return;
        }
        NpcMovetoLab(npcId, newLab, oldLab);
        GuideTip.CloseGuideTip(4);
        GuideTip.CloseGuideTip(8);
    }

    //点击了下班按钮
    public void NpcLeaveLab_BtnClick(GameObject btn)
    {
        // The button's lab id gives the npc to send out; an empty lab does nothing.
        int labId = btn.GetComponent<OptionData>().ID;
        int npcId = GameData.Lab.NpcId[labId];
        if (npcId < 0)
        {
            return;
        }
        NpcLeaveLab(npcId, labId);
        GuideTip.CloseGuideTip(11);
    }

    //npc移到实验室
    public void NpcMovetoLab(int npcId, int newLab, int oldLab)
    {
        // Nothing moves from an empty source, and when the target is taken the message names the
        // npc already there.
        if (oldLab > -1 && GameData.Lab.NpcId[oldLab] == -1)
        {
            return;
        }
        if (GameData.Lab.NpcId[newLab] > -1)
        {
            SystemMsg(string.Format(LanguageBase.GetString(339), GameData.Npc.Name[GameData.Lab.NpcId[newLab]]));
            return;
        }
        // GameData is updated first and the scene follows through the animation coroutine, so the
        // data already shows the new lab during the delay.
        GameData.SetNpctoLab(npcId, newLab, oldLab);
        NpcMovetoLabEffect(npcId, newLab, oldLab);
    }

    //npc离开实验室
    void NpcLeaveLab(int npcId, int oldLab)
    {
        // The npc's object is destroyed at once and the work choice window opens for it.
        GameData.SetNpcLeaveLab(npcId, oldLab);
        RefreshLabNpc(npcId, -1);
        SystemTip(string.Format(LanguageBase.GetString(340), GameData.Npc.Name[npcId]));
        Game.GetComponent<UI_SelectWork>().OpenWindow(npcId);
    }

    //将npc移动到实验室的随机位置
    void NpcMove(Transform npc, int labId)
    {
        // x is random between the lab's left and right bounds; y is the lab's fixed height.
        npc.position = new Vector2(UnityEngine.Random.Range(GameConfig.Lab.Pos_leftX[labId], GameConfig.Lab.Pos_rightX[labId]), GameConfig.Lab.Pos_Y[labId]);
        return;
    }

    //npc放入实验室动画，创建新npc过程
    IEnumerator NpcMovetoLab_(int npcId, int labId, float time, int oldLab)
    {
        // A npc moving between labs flashes and freezes, and walks again as soon as it is moved
        // after time seconds. A new npc (oldLab -1) has no object until RefreshLabNpc creates it,
        // so it is looked up again, flashes on arrival, and stays frozen for the effect's
        // duration. The lab UI is redrawn at the end.
        Transform tempnpc = null;
        foreach (Transform i in Npc)
        {
            if (i.GetComponent<OptionData>().ID == npcId)
            {
                tempnpc = i;
            }
        }

        if (oldLab > -1)
        {
            Effect.PlayEffect(tempnpc, 0);
            tempnpc.GetComponent<RoleAni>().STATE_STOP = 1;
        }

        yield return new WaitForSeconds(time);


        RefreshLabNpc(npcId, labId);
        if (oldLab == -1)
        {
            foreach (Transform i in Npc)
            {
                if (i.GetComponent<OptionData>().ID == npcId)
                {
                    tempnpc = i;
                }
            }
        }

        tempnpc.GetComponent<RoleAni>().STATE_STOP = 0;
        if (oldLab == -1)
        {
            Effect.PlayEffect(tempnpc, 0);
            tempnpc.GetComponent<RoleAni>().STATE_STOP = 1;
        }

        yield return new WaitForSeconds(GameConfig.Effect.Time[1]);


        if (oldLab == -1)
        {
            tempnpc.GetComponent<RoleAni>().STATE_STOP = 0;
        }

        RefreshLabUI();
    }

    void NpcMovetoLabEffect(int npcID, int newLab,int oldLab)
    {
        // Both paths wait two seconds before the npc changes; only moves between labs also slide
        // the camera to the target lab.
        float time = 2;
        if (oldLab > -1)
        {
            StartCoroutine(NpcMovetoLab_(npcID, newLab, time, oldLab));
            NpcMovetoLab_CameraMove(newLab, time);
        }
        else
        {
            StartCoroutine(NpcMovetoLab_(npcID, newLab, time, oldLab));
        }
    }

    //摄像机移动到实验室
    public void NpcMovetoLab_CameraMove(int labId, float time)
    {
        if(labId >=   0)
        {
            // DOTween slides the camera to the lab's y over the same time, while ui_cover is
            // shown.
            Camera.main.transform.DOLocalMoveY(GameConfig.Lab.Pos_Y[labId], time);
            ShowUICover(time);
        }
    }

    //生产实验室设备
    public static void LabAddDevice(int deviceId)
    {
        // A lab has one build slot. The device id goes into its lab's slot and the start stamp
        // into the device's own entry, and CheckLabDevice completes the build.
        GameData.Player.LabBuildId[GameConfig.LabDevice.Lab[deviceId]] = deviceId;
        GameData.Player.LabBuild_Time[deviceId] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//获取当前系统日期和时间
    }

    //检查实验室设备
    void CheckLabDevice()
    {
        // A copy: a finished device clears its lab's slot inside the loop.
        foreach (int i in GameData.Player.LabBuildId.ToArray())
        {
            // -1 marks an empty slot.
            if (i > -1)
            {
                if (GameData.IsTimeReady(GameData.Player.LabBuild_Time[i], GameConfig.LabDevice.NeedTime[i]))
                {
                    int labId = GameConfig.LabDevice.Lab[i];
                    // finish is the marker that other checks compare with to tell that a device is
                    // built.
                    GameData.Player.LabBuild_Time[i] = "finish";
                    GameData.Player.LabBuildId[labId] = -1;

                    int unlockStudyId = GameConfig.LabDevice.UnlockStudyId[i];
                    string tip = string.Empty;
                    // UnlockStudyId -1 gives a device-built message, values below -1 leave the tip
                    // empty, and any id from 0 up unlocks that course.
                    if (unlockStudyId <= -1)
                    {
                        if(unlockStudyId == -1)
                        {
                            tip = string.Format(LanguageBase.GetString(322), LanguageBase.GetString(GameConfig.LabDevice.NameId[i]));
                        }
                    }
                    else
                    {
                        //解锁新的课程
                        GameData.Player.StudyUnlock[unlockStudyId] = 1;
                        tip = string.Format(LanguageBase.GetString(323), LanguageBase.GetString(GameConfig.Lab.NameId[labId]), LanguageBase.GetString(GameConfig.Study.NameId[unlockStudyId]));
                    }
                    RefreshLabUI();
                    SystemTip(tip);
                }
            }
        }
    }

    //初始化实验室设备
    void InitLabDevice()
    {
        for (int i = 0; i < GameConfig.LabDevice.InfoId.Length; i++)
        {
            int labId = GameConfig.LabDevice.Lab[i];
            if (GameData.Player.LabBuild_Time[i] == "finish")
            {
                continue;
            }
            if (GameData.Player.LabBuildId[labId] == i)
            {

            }
        }
    }

    //处理实验室脏乱差
    void CheckLab()
    {
        // Each lab's rubbish counter rises by one per tick up to LabAshcan[1]. From LabAshcan[0]
        // the half pile shows, and at the cap both piles show. With the auto-clean tech 20, a full
        // bin is emptied for its reward on the same tick.
        for (int i = 0; i < GameData.Lab.Ashcan.Length; i++)
        {
            GameData.Lab.Ashcan[i]++;
            if (GameData.Lab.Ashcan[i] >= GameDefine.LabAshcan[1])
            {

                GameData.Lab.Ashcan[i] = GameDefine.LabAshcan[1];
                Labs[i].Find("ashcan/full").gameObject.SetActive(true);
                Labs[i].Find("ashcan/half").gameObject.SetActive(true);
                //检查科技树是否解锁自动清理
                if (GameData.Player.TechUnlock[20] == 1)//自动清理科技
                {
                    GetRubbishAward(i);
                }

            }
            else if (GameData.Lab.Ashcan[i] >= GameDefine.LabAshcan[0])
            {
                Labs[i].Find("ashcan/full").gameObject.SetActive(false);
                Labs[i].Find("ashcan/half").gameObject.SetActive(true);
            }
            else
            {
                Labs[i].Find("ashcan/full").gameObject.SetActive(false);
                Labs[i].Find("ashcan/half").gameObject.SetActive(false);
            }

        }
    }

    void GetRubbishAward(int labId)
    {
        // labId -1 reuses the lab stored by PlayRubbishAni; that is how StopRubbishAni, run later
        // through Invoke, knows which bin to pay out.
        if (labId > -1)
        {
            rubbishLabId = labId;
        }

        // A full bin pays gems on a roll above LabRubbishAwardGemProb[1], otherwise
        // LabRubbishAwardMoney[1] times 0.8 to 1.2. A half bin pays LabRubbishAwardMoney[0] the
        // same way. Below half nothing is paid, but the bin still empties.
        if (GameData.Lab.Ashcan[rubbishLabId] >= GameDefine.LabAshcan[1])
        {
            if (UnityEngine.Random.Range(0, GameDefine.LabRubbishAwardGemProb[0]) > GameDefine.LabRubbishAwardGemProb[1])
            {
                GameData.SetGem(GameDefine.LabRubbishAwardGem);
            }
            else
            {
                int money = (int)(GameDefine.LabRubbishAwardMoney[1] * UnityEngine.Random.Range(0.8f, 1.2f));
                GameData.SetMoney(money);
            }
        }
        else if (GameData.Lab.Ashcan[rubbishLabId] >= GameDefine.LabAshcan[0])
        {
            int money = (int)(GameDefine.LabRubbishAwardMoney[0] * UnityEngine.Random.Range(0.8f, 1.2f));
            GameData.SetMoney(money);
        }
        GameData.Lab.Ashcan[rubbishLabId] = 0;
        Labs[rubbishLabId].Find("ashcan/full").gameObject.SetActive(false);
        Labs[rubbishLabId].Find("ashcan/half").gameObject.SetActive(false);
    }
    public void PlayRubbishAni(int labId)
    {
        // Pauses world ticks and swaps to OtherCamera with the rubbish effect for two seconds;
        // StopRubbishAni undoes this and pays out.
        WorldTimePause();
        rubbishLabId = labId;
        OtherCamera.gameObject.SetActive(true);
        UICamera.gameObject.SetActive(false);
        SmallScene.Find("Effect/Rubbish").gameObject.SetActive(true);
        float time = 2f;
        Invoke("StopRubbishAni", time);
        ShowUICover(time);
    }

    void StopRubbishAni()
    {
        OtherCamera.gameObject.SetActive(false);
        UICamera.gameObject.SetActive(true);
        SmallScene.Find("Effect/Rubbish").gameObject.SetActive(false);
        WorldTimeContinue();
        //启动实验室卫生机器人
        GetRubbishAward(-1);
    }



    //检查科技研究（时间）
    void CheckResearchProgress()
    {
        // ResearchTechId -1 means nothing is being researched.
        if (GameData.Player.ResearchTechId == -1)
        {
            return;
        }
        float needTime = GetResearchTechTime(GameData.Player.ResearchTechId);

        if (GameData.IsTimeReady(GameData.Player.Research_Time, needTime))
        {
            FinishResearch();
        }
    }

    //完成研究
    public static void FinishResearch()
    {
        // ResearchTechId is cleared last because the unlock effect, the message and the event
        // record all read it.
        GameData.Player.TechUnlock[GameData.Player.ResearchTechId] = 1;
        GameData.Player.UnlockTechNum += 1;
        UnlockTechEffect(GameData.Player.ResearchTechId);
        if (Game.GetComponent<UI_Technology>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_Technology>().UpdateUnlock();
        }
        GameData.Player.IsViewAD_ReduceResearchTime = -1;
        SystemTip(string.Format(LanguageBase.GetString(324), LanguageBase.GetString(GameConfig.Technology.NameId[GameData.Player.ResearchTechId])));
        RecordEvent(5, GameData.Player.ResearchTechId);
        GameData.Player.ResearchTechId = -1;
        CheckGoal();
    }

    //解锁科技的效果
    public static void UnlockTechEffect(int techId)
    {
        if (techId < 0) return;
        int effectType = GameConfig.Technology.EffectType[techId];
        // EffectType 1 raises the max energy of every existing npc; new npcs get it through
        // GetTechEffect(1). Type 2 unlocks the earn slot whose index is stored in Effect, and type
        // 13 clears human resistance for the work id stored in Effect.
        if (effectType == 1)
        {
            foreach (int i in GameData.Npcs)
            {
                GameData.Npc.maxEnergy[i] += (int)GameConfig.Technology.Effect[techId];
            }
        }
        else if (effectType == 2)
        {
            GameData.Player.EarnUnlock[(int)GameConfig.Technology.Effect[techId]] = 1;
        }
        else if (effectType == 13)
        {
            int workId = (int)GameConfig.Technology.Effect[techId];
            GameData.World.HumanObstacle[workId] = 0;
            GameData.World.HumanReplyExp[workId] = 0;
            GameData.World.HumanReplyLevel[workId] = 0;
        }
    }

    //Get技能效果
    public static float GetTechEffect(int techType)
    {
        // Returns one value per effect kind; kinds not handled here return 0. Kind 0 is energy
        // regen per tick: perAddEnergy times 1 plus the effects of techs 9 and 11, so 10 with
        // effects of 0.5 and 0.2 gives 17.
        if (techType == 0)
        {
            float ret = GameDefine.perAddEnergy;
            float factor = 1f;
            int techId = 9;
            int techId2 = 11;
            if (GameData.Player.TechUnlock[techId] == 1)
                factor += GameConfig.Technology.Effect[techId];
            if (GameData.Player.TechUnlock[techId2] == 1)
                factor += GameConfig.Technology.Effect[techId2];//微量能量增加数
            return ret * factor;
        }
        else if (techType == 1)
        {
            // Kind 1 is max energy: the base plus every unlocked tech whose EffectType is 1.
            float ret = GameDefine.maxEnergy;
            for (int i = 0; i < GameData.Player.TechUnlock.Count; i++)
            {
                if (GameConfig.Technology.EffectType[i] == techType && GameData.Player.TechUnlock[i] == 1)
                {
                    ret += GameConfig.Technology.Effect[i];
                }
            }
            return ret;
        }
        else if (techType == 4)
        {
            // Kind 4 is the threshold for lab errors. Techs 2, 4 and 6 count only as a chain, each
            // needing the one before. The result moves from NpcErrorProb[1] toward NpcErrorProb[0]
            // by the summed effect, so bounds of 100 and 90 with an effect of 0.5 give 95.
            float effect = 0;
            int techId = 2;
            int techId2 = 4;
            int techId3 = 6;
            if (GameData.Player.TechUnlock[techId] == 1)
            {
                effect += GameConfig.Technology.Effect[techId];
                if (GameData.Player.TechUnlock[techId2] == 1)
                {
                    effect += GameConfig.Technology.Effect[techId2];
                    if (GameData.Player.TechUnlock[techId3] == 1)
                    {
                        effect += GameConfig.Technology.Effect[techId3];
                    }
                }
            }

            return GameDefine.NpcErrorProb[1] + (GameDefine.NpcErrorProb[0] - GameDefine.NpcErrorProb[1]) * effect;
        }
        else if (techType == 5)
        {
            // Kind 5 works the same way for work errors, chained through techs 3, 5 and 7 and
            // starting from NpcErrorProb[2].
            float effect = 0;
            int techId = 3;
            int techId2 = 5;
            int techId3 = 7;
            if (GameData.Player.TechUnlock[techId] == 1)
            {
                effect += GameConfig.Technology.Effect[techId];
                if (GameData.Player.TechUnlock[techId2] == 1)
                {
                    effect += GameConfig.Technology.Effect[techId2];
                    if (GameData.Player.TechUnlock[techId3] == 1)
                    {
                        effect += GameConfig.Technology.Effect[techId3];
                    }
                }
            }

            return GameDefine.NpcErrorProb[2] + (GameDefine.NpcErrorProb[0] - GameDefine.NpcErrorProb[2]) * effect;
        }
        else if (techType == 6)//难度
        {
            // Kind 6, the starting talent level, is 1 plus the matching effects. Kind 7, the top
            // of the starting ability range, is NpcStartAbility[1] plus the matching effects.
            float ret = 1;
            for (int i = 0; i < GameData.Player.TechUnlock.Count; i++)
            {
                if (GameConfig.Technology.EffectType[i] == techType && GameData.Player.TechUnlock[i] == 1)
                {
                    ret += GameConfig.Technology.Effect[i];
                }
            }
            return ret;
        }
        else if (techType == 7)//初始能力
        {
            float ret = GameDefine.NpcStartAbility[1];
            for (int i = 0; i < GameData.Player.TechUnlock.Count; i++)
            {
                if (GameConfig.Technology.EffectType[i] == techType && GameData.Player.TechUnlock[i] == 1)
                {
                    ret += GameConfig.Technology.Effect[i];
                }
            }
            return ret;
        }
        else if(techType == 10)//生产机器人时间
        {
            // Kinds 10 and 11 are time multipliers that start at 1. Tech 21 subtracts its effect
            // from production time. Tech 37, or part of its effect through company shares,
            // subtracts from research time. An effect of 0.3 gives 0.7.
            float ret = 1;
            int techId = 21;
            if (GameData.Player.TechUnlock[techId] == 1)
            {
                ret -= GameConfig.Technology.Effect[techId];
            }
            return ret;
        }
        else if(techType == 11)//研究科技时间
        {
            float ret = 1;
            int techId = 37;
            if (GameData.Player.TechUnlock[techId] == 1)
            {
                ret -= GameConfig.Technology.Effect[techId];
            }else if(CanGetHalfBlackTechEffect(GameConfig.Technology.CompanyId[techId]))
            {
                ret -= GameConfig.Technology.Effect[techId] * GameDefine.HalfBlackTechFactor;
            }
            return ret;
        }
        return 0;
    }

    //Get生产机器人时间
    public static float GetProduceNpcTime()
    {
        // With ProduceNpcTime 600 and a tech factor of 0.8 the time is 480 seconds, and a watched
        // ad with a factor of 0.5 halves it to 240.
        float time = GameDefine.ProduceNpcTime * GetTechEffect(10);
        if(GameData.Player.IsViewAD_ReduceProduceTime == 1)
        {
            time *= 1 - GameDefine.ReducedProduceNpcTimeFactor_AD;
        }
        return time;
    }

    //Get研究科技时间
    public static float GetResearchTechTime(int techId)
    {
        // With NeedTime 1000 and a tech factor of 0.7 research takes 700 seconds, and a watched ad
        // with a factor of 0.5 halves it to 350.
        float time = GameConfig.Technology.NeedTime[techId] * GetTechEffect(11);
        if (GameData.Player.IsViewAD_ReduceResearchTime == 1)
        {
            time *= 1 - GameDefine.ReducedResearchTimeFactor_AD;
        }
        return time;
    }

    //处理npc自动学习
    void CheckNpcAutoStudy()
    {
        // Every perAutoStudyTime ticks each lab runs one automatic course, using auto devices 11,
        // 12 and 13 for labs 0, 1 and 2.
        if (IsManualStudy)
            return;

        timekeeping_autostudy += 1;
        if (timekeeping_autostudy >= GameDefine.perAutoStudyTime)
        {
            timekeeping_autostudy = 0;
            CheckNpcAutoStudy_(0, 11);
            CheckNpcAutoStudy_(1, 12);
            CheckNpcAutoStudy_(2, 13);
        }
    }

    //处理学习
    void CheckNpcAutoStudy_(int labId,int labDeviceId)
    {
        // Nothing happens until that lab's auto device is built and the lab holds an npc.
        if (GameData.Player.LabBuild_Time[labDeviceId] != "finish")//检查设备是否生成
        {
            return;
        }
        int npcId = GameData.Lab.NpcId[labId];
        if (npcId == -1)
        {
            return;
        }

        //可以学习的课程
        List<int> couldStudyId = new List<int>();
        // The candidates are unlocked courses whose Type is this lab. They are tried from the
        // highest index down, and only the first one CanNpcStudyNow allows is taken, so there is
        // at most one course per call.
        for (int i = 0; i < GameData.Player.StudyUnlock.Count; i++)
        {
            if (GameData.Player.StudyUnlock[i] == 1 && GameConfig.Study.Type[i] == labId)
            {
                couldStudyId.Add(i);
            }
        }

        for (int i = couldStudyId.Count - 1; i >= 0; i--)
        {
            int studyId = couldStudyId[i];

            if (CanNpcStudyNow(npcId, couldStudyId[i]))
            {
                //Npc开始学习课程
                GameData.SetMoney(-GameConfig.Study.Cost[studyId]);
                // The course cost is paid up front. A roll above StudyingGetGemProb[1] also has
                // NpcFinishStudy turn energy into gems.
                bool getGem = false;
                if (UnityEngine.Random.Range(0, GameDefine.StudyingGetGemProb[0]) > GameDefine.StudyingGetGemProb[1])
                {
                    getGem = true;
                }
                NpcFinishStudy(npcId, studyId, getGem);
                break;
            }
        }
    }

    //检查Npc是否可以学习某个课程
    bool CanNpcStudyNow(int npcId, int studyId)
    {
        // Any error state blocks study, and money must cover the cost. For talent courses the
        // talent must be below the cap, which tech 28 raises. For ability courses ability must be
        // below the course's Effect2. Consciousness courses need consciousness below the cap and
        // money of at least 20 times the cost, so a course costing 1000 needs 20000.
        if(GameData.Npc.ErrorState[npcId] >= 1)
        {
            return false;
        }

        if (GameData.Player.Money < GameConfig.Study.Cost[studyId])//钱不够
        {
            return false;
        }

        //天赋满级不可以学习
        int type = GameConfig.Study.EffectType[studyId];
        if (type < 5)
        {
            int doctorTechId = 28; //博士
            int maxLevel = GameDefine.MaxStudyLevel;
            if (GameData.Player.TechUnlock[doctorTechId] == 1)
            {
                maxLevel = GameDefine.MaxStudyLevel_Tech;
            }
            if(GameData.Npc.Talent[type][npcId] >= maxLevel)
            {
                return false;
            }
        }
        //能力满了不可以学习
        if (type == 5 && GameData.Npc.Ability[npcId] >= GameConfig.Study.Effect2[studyId])
        {
            return false;
        }
        //意识满了，不可以学
        if (type == 6)
        {
            if (GameData.Npc.Consciousness[npcId] >= GameDefine.maxNpcConsciousness)
            {
                return false;
            }
            else
            {
                //学习意识需要足够的金钱储备
                if (GameData.Player.Money < GameConfig.Study.Cost[studyId] * 20)
                {
                    return false;
                }
            }
        }
        return true;
    }



    //检查科技界面的提示
    void CheckTechBtnTip()
    {
        // The tech tip shows only while no research is running and some locked tech (value 0) of a
        // Type other than 3 costs strictly less than current money. Techs marked 2 by a company do
        // not count as locked.
        bool show = false;
        if (GameData.Player.ResearchTechId == -1)
        {
            for (int i = 0; i < GameData.Player.TechUnlock.Count; i++)
            {
                if (GameData.Player.TechUnlock[i] == 0 && GameConfig.Technology.Type[i] != 3 && GameData.Player.Money > GameConfig.Technology.Cost[i])
                {
                    show = true;
                    break;
                }
            }
        }
        GameUI.Find("function/img_back/btn_tech/tip").gameObject.SetActive(show);
    }

    //检查npc异常，去工作
    void CheckNpcWork(int npcId)
    {
        //将待分配工种的npc初始化工作状态
        if (GameData.Npc.State[npcId] == 2 && GameData.Npc.WorkId[npcId] < 0)
        {
            // A State 2 npc with no job takes as its job the first talent with a level above 0;
            // with no such talent it stays without a job.
            for (int i = 0;i < GameData.Npc.Talent.Count;i++)
            {
                if(GameData.Npc.Talent[i][npcId] > 0)
                {
                    GameData.Npc.WorkId[npcId] = i;
                    GameData.Npc.WorkPlaceId[npcId] = GetNpcWorkPlace(npcId);
                    NpcGotoWork(npcId);
                    break;
                }
            }

            
        }
        // Any npc whose work type has income waiting in its pool turns on the outside tip, even
        // while in error.
        if (GameData.Npc.WorkId[npcId] >= 0 && GameData.World.WorkIncome[GameData.Npc.WorkId[npcId]] > 0)
        {
            showBtnOutsideTip = true;
        }
        if (GameData.Npc.ErrorState[npcId] > 0)
        {
            return;
        }
        
        // Only working npcs (WorkState 0) are timed; after NpcWorkTime seconds of wall clock they
        // finish a cycle.
        if (GameData.Npc.State[npcId] == 2 && GameData.Npc.WorkState[npcId] == 0)
        {
            float workNeedTime = GetNpcWorkNeedTime();
            if (GameData.IsTimeReady(GameData.Npc.StartWork_Time[npcId], workNeedTime))
            {
                NpcFinishWork(npcId);
            }
        }
    }

    //获取Npc工作时间，目前设置为统一值
    public static float GetNpcWorkNeedTime()
    {
        return GameDefine.NpcWorkTime;
    }

    //给有能力的npc加经验
    void CheckNpcExpAdd(int npcId)
    {
        // Only npcs with State above 1 gain exp. Each talent strictly between level 0 and the top
        // index gets AddTalentExp times (ability plus the tech 29 bonus), half that for talents
        // other than the job. AddTalentExp 10, ability 2.5 and a bonus of 0.5 give 30 for the job
        // and 15 for the others, before SetNpcTalentExp's roll.
        if(GameData.Npc.State[npcId] <= 1)
        {
            return;
        }
        float abilityBonus = 0;
        int techId = 29;
        if(GameData.Player.TechUnlock[techId] == 1)
        {
            abilityBonus = GameConfig.Technology.Effect[techId];
        }

        for (int i = 0; i < GameData.Npc.Talent.Count; i++)
        {
            int level = GameData.Npc.Talent[i][npcId];
            if (level > 0 && level < GameConfig.Work.UpgradeNeedExp.Length - 1)
            {
                if (GameData.Npc.WorkId[npcId] == i)
                {
                    SetNpcTalentExp(npcId, i, (int)(GameDefine.AddTalentExp * (GameData.Npc.Ability[npcId] + abilityBonus)));
                }
                else
                {
                    SetNpcTalentExp(npcId, i, (int)(GameDefine.AddTalentExp * 0.5f * (GameData.Npc.Ability[npcId] + abilityBonus)));
                }
            }

            //处理存档导致的天赋超出最大值问题
            if (level >= GameConfig.Work.UpgradeNeedExp.Length)
            {
                GameData.Npc.Talent[i][npcId] = GameConfig.Work.UpgradeNeedExp.Length - 1;
            }
        }
    }

    //给第workID个人的工作能力进度
    public static void HumanReplyAdd(int npcId)
    {
        //检查科技树
        int workId = GameData.Npc.WorkId[npcId];
        // With tech 31 + workId unlocked, resistance stops growing for that work. Otherwise the
        // obstacle grows by BaseAddObstacle scaled by the factor for the current resistance level.
        if (GameData.Player.TechUnlock[31 + workId] == 1)
        {
            return;
        }
        GameData.World.HumanObstacle[workId] += GameDefine.BaseAddObstacle * GameConfig.Human.HumanObstacleFactor[GameData.World.HumanReplyLevel[workId]];
    }

    //给第workID个人的Robot累积加能力
    public static void RobotPowerAdd(int npcId)
    {
        int workId = GameData.Npc.WorkId[npcId];
        if (workId > -1)
        {
            int level = GameData.Npc.Talent[workId][npcId];
            // Each call adds RobotPowerAdd plus the npc's level in its job.
            GameData.Player.RobotPower[workId] += GameDefine.RobotPowerAdd + level;
        }
    }

    //通过技能升级来优化
    public static void RobotPowerAddBySkillUp(int work)
    {
        GameData.Player.RobotPower[work] += GameDefine.RobotPowerAddBySkillUP;
    }

    //每隔几秒执行，考虑多个过程，总体影响优化
    void CheckHuman()
    {
        //计算速度优化
        List<float> obstacle = new List<float>(new float[5]);
        List<float> robotPower = new List<float>(new float[5]);

        // Builds the totals for each work from scratch on every tick, from the npcs assigned now:
        // BaseAddObstacle per worker against RobotPowerAdd plus level per worker. The lists have
        // five entries, so work ids must stay below 5.
        foreach (int i in GameData.Npcs)
        {
            int workId = GameData.Npc.WorkId[i];
            if (workId > -1)
            {
                obstacle[workId] += GameDefine.BaseAddObstacle;
                int level = GameData.Npc.Talent[workId][i];
                robotPower[workId] += GameDefine.RobotPowerAdd + level;
            }
        }

        for (int i = 0; i < GameData.World.HumanReplyLevel.Length; i++)
        {
            // Once tech 31 + i is unlocked the work is skipped, and so is the deal-time reset
            // below.
            if (GameData.Player.TechUnlock[31 + i] == 1)
            {
                continue;
            }
            if (obstacle[i] > robotPower[i])
            {
                int comId = GameConfig.Technology.CompanyId[31 + i];
                // Only the surplus becomes resistance exp. Three workers with levels 1, 2 and 3,
                // BaseAddObstacle 10 and RobotPowerAdd 2 give 30 against 12, so 18 times
                // HumanReplyExpFactor. That is scaled by HalfBlackTechFactor when the company tied
                // to tech 31 + i is held past the half threshold.
                float addExp = (obstacle[i] - robotPower[i]) * GameDefine.HumanReplyExpFactor;
                if (CanGetHalfBlackTechEffect(comId))
                {
                    addExp *= GameDefine.HalfBlackTechFactor;
                }
                GameData.SetHumanReplyExp(i, addExp);
            }
            CheckHumanDealTime(i);
        }
    }

    //处理单个工作的人类阻力
    void CheckHumanReply(int workId)
    {
        if (GameData.GetNpcNumByWorkType(workId) == 0)
        {
            return;
        }

        //主动回复
        if (GameData.World.HumanReplyLevel[workId] < GameConfig.Human.HumanReplyLine.Length - 1)
        {
            float obstacle = GameData.World.HumanObstacle[workId];
            float robotPower = GameData.Player.RobotPower[workId];
            //工作中Npc的qi战力加到robotPower
            foreach(int npcId in GameData.Npcs)
            {
                if(GameData.Npc.WorkId[npcId] == workId)
                {
                    robotPower += GameDefine.RobotPowerAdd + GameData.Npc.Talent[workId][npcId];
                }
            }
            if (obstacle > robotPower)
            {
                GameData.SetHumanReplyExp(workId, (obstacle - robotPower) * GameDefine.HumanReplyExpFactor);
            }
        }
    }

    //检查人类阻力处理完成时间
    void CheckHumanDealTime(int workId)
    {
        // Once HumanDealAddCostTime seconds have passed since the last deal, the stamp clears and
        // the cost factor goes back to 1.
        if (GameData.World.HumanDealTime[workId] != string.Empty && GetRealTimeLong(GameData.World.HumanDealTime[workId]) >= GameDefine.HumanDealAddCostTime)
        {
            GameData.World.HumanDealTime[workId] = string.Empty;
            GameData.World.HumanDealCostFactor[workId] = 1;
        }
    }





    //打开世界地图
    public void OpenWorldMap(int openType)
    {
        // openType 1 is the player's request. It is refused with a message while there are
        // UnlockWorldNeedBotNum npcs or fewer; otherwise the scene effect runs and the camera
        // moves after ChangeSceneTime. Any other type is the start-up path, which builds the
        // markers once and sets the camera directly.
        if (openType == 1)
        {
            if (GameData.Npcs.Count <= GameDefine.UnlockWorldNeedBotNum)
            {
                // The message gives the number of npcs still missing: with a requirement of 5 and
                // 3 npcs it asks for 3 more.
                string tip = string.Format(LanguageBase.GetString(325), GameDefine.UnlockWorldNeedBotNum - GameData.Npcs.Count + 1);
                SystemMsg(tip);
                return;
            }
            ChangeSceneEffect(GameDefine.ChangeSceneTime);
            Invoke("OpenWorldMap_", GameDefine.ChangeSceneTime);
        }else
        {
            //加载所有公司
            LoadCompany();
            //从存档中判断应该打开哪个场景
            if (GameData.Npcs.Count > GameDefine.UnlockWorldNeedBotNum)
            {
                // At start the saved npc count alone decides: above UnlockWorldNeedBotNum the
                // world opens, otherwise the labs.
                ChangeSceneByCamera(1);
                OpenSceneIndex = 1;
            }
            else
            {
                OpenLab_();
            }
        }
        RefreshCompany();
    }

    //打开世界
    void OpenWorldMap_()
    {
        ChangeSceneByCamera(1);
    }

    //加载世界地图公司
    void LoadCompany()
    {
        // Builds the markers once per scene load; IsCompanyInit guards it and InitVariable resets
        // it.
        if (!IsCompanyInit)
        {
            for (int i = 0; i < GameData.World.CompanyBuyProgress.Count; i++)
            {
                // Each company clones the company template child and takes its position, id, icon
                // and tint from GameConfig. The clone is switched on and the template is left as
                // it is.
                Transform com = Instantiate(WorldMap.Find("company"));
                com.SetParent(WorldMap, false);
                com.localPosition = new Vector3(GameConfig.Company.Pos_X[i], GameConfig.Company.Pos_Y[i], -1);
                com.GetComponent<OptionData>().ID = i;

                Texture2D tex = Resources.Load<Texture2D>(GameConfig.Company.iconPath[i]);
                Sprite sprite = Sprite.Create(tex, new Rect(new Vector2(0, 0), new Vector2(tex.width, tex.height)), new Vector2(0.5f, 0.5f));
                com.GetComponent<SpriteRenderer>().sprite = sprite;

                // Config colours run from 0 to 255 and are divided by 255 for Unity's Color.
                com.GetComponent<SpriteRenderer>().color = new Color(GameConfig.Company.Color_R[i] / 255f, GameConfig.Company.Color_G[i] / 255f, GameConfig.Company.Color_B[i] / 255f);

                com.gameObject.SetActive(true);
            }
            IsCompanyInit = true;
        }
    }

    //刷新世界地图
    public static void RefreshCompany()
    {
        // Walks every child of WorldMap; a child with id -1 is the player's own marker and shows
        // the player's name. On company markers, bought ones use the second colour pair, partly
        // bought ones show their progress as a percentage, a waiting bonus shows a reward tip, and
        // a placed npc shows its icon.
        bool showtip = false;
        foreach (Transform com in WorldMap)
        {
            int comId = com.GetComponent<OptionData>().ID;
            if(comId > -1)
            {
                com.Find("Canvas/info_back/name").GetComponent<Text>().text = GameData.GetCompanyName(comId);

                var backColor = GameDefine.Img_CompanyInfo[0];
                var textColor = GameDefine.Img_CompanyInfoTxt[0];
                bool showProgress = false;
                if (IsBoughtCompany(comId))
                {
                    backColor = GameDefine.Img_CompanyInfo[1];
                    textColor = GameDefine.Img_CompanyInfoTxt[1];
                }
                else if (GameData.World.CompanyBuyProgress[comId] > 0)
                {
                    showProgress = true;
                    // Progress of 30 against a CompanyProgress of 100 shows 30%.
                    com.Find("Canvas/info_back/progress").GetComponent<Text>().text = (GameData.World.CompanyBuyProgress[comId] / GameDefine.CompanyProgress * 100).ToString("f0") + "%";
                }
                com.Find("Canvas/info_back").GetComponent<Image>().color = backColor;
                com.Find("Canvas/info_back/name").GetComponent<Text>().color = textColor;
                com.Find("Canvas/info_back/progress").gameObject.SetActive(showProgress);

                if (GameData.World.CompanyBonus[comId] > 0)
                {
                    com.Find("Canvas/rewardtip").gameObject.SetActive(true);
                    showtip = true;
                }
                else
                {
                    com.Find("Canvas/rewardtip").gameObject.SetActive(false);
                }

                int robotId = GameData.World.CompanyRobotId[comId];
                if (robotId > -1)
                {
                    Texture2D tex = Resources.Load<Texture2D>(GameConfig.Npc.iconPath[GameData.Npc.PrefabId[robotId]]);
                    Sprite sprite = Sprite.Create(tex, new Rect(new Vector2(0, 0), new Vector2(tex.width, tex.height)), new Vector2(0.5f, 0.5f));
                    com.Find("Canvas/bottip").GetComponent<Image>().sprite = sprite;

                    com.Find("Canvas/bottip").gameObject.SetActive(true);

                    // The npc tip shows for states -1, 1 and 3, and is hidden again once the
                    // company is bought.
                    if (GameData.World.CompanyRobotState[comId] == -1 || GameData.World.CompanyRobotState[comId] == 1 || GameData.World.CompanyRobotState[comId] == 3)
                    {
                        com.Find("Canvas/bottip/tip").gameObject.SetActive(true);
                    }
                    else
                    {
                        com.Find("Canvas/bottip/tip").gameObject.SetActive(false);
                    }


                    if (IsBoughtCompany(comId))
                    {
                        com.Find("Canvas/bottip/tip").gameObject.SetActive(false);
                    }
                }
                else
                {
                    com.Find("Canvas/bottip").gameObject.SetActive(false);
                }
            }else if(comId == -1)
            {
                com.Find("Canvas/info_back/name").GetComponent<Text>().text = GameData.Player.Name;
                com.Find("Canvas/dea/name").GetComponent<Text>().text = GameData.Player.Name;
            }
        }
        // The world button's tip is on if any company has a bonus waiting.
        GameUI.Find("function2/btn_backtoworld/tip").gameObject.SetActive(showtip);
    }

    //点击公司
    public void OpenCompanyUI(GameObject com)
    {
        int comId = com.GetComponent<OptionData>().ID;
        Game.GetComponent<UI_Company>().OpenWindow(comId);
    }

    //检查公司
    void CheckCompany()
    {
        CheckCompanyBonus();
        CheckCompanyPrice();
        CheckCompanyRobot();
    }

    //检查公司红利
    void CheckCompanyBonus()
    {
        // Bonus ticks on two fixed days of the current year, day 5 of the first sub-month in the
        // months CompanyBonusTime[0] and [1]. It fires only at that exact world tick.
        int[] addTime = new int[5] { GameData.World.Time[0], GameDefine.CompanyBonusTime[0], 1, 5, 1 }; //经过了多长时间(小时，天， 月，年)
        int[] addTime2 = new int[5] { GameData.World.Time[0], GameDefine.CompanyBonusTime[1], 1, 5, 1 }; //经过了多长时间(小时，天， 月，年)

        // A GetTimeLong of 0 means the world clock now equals the target fields; the year is
        // copied from the clock, so this comes once per year for each target.
        if (GetTimeLong(addTime) == 0 || GetTimeLong(addTime2) == 0)
        {
            bool canBonus = false;
            for (int i = 0; i < GameData.World.CompanyBonus.Count; i++)
            {
                float bonus = 0;
                if (IsBoughtCompany(i))
                {
                    // A bought company gives half its price times CompanyBonusFactor; a partly
                    // bought one is scaled by the share held, so price 1000, factor 0.4 and
                    // progress 50 of 100 give 1000 × 0.5 × 0.5 × 0.4 = 100. The result is capped
                    // at MaxCompanyBonus.
                    bonus = GameData.World.CompanyPrice[i] * 0.5f * GameDefine.CompanyBonusFactor;//半年红利股价的两成
                    canBonus = true;
                }
                else if (GameData.World.CompanyBuyProgress[i] > 0)
                {
                    bonus = GameData.World.CompanyPrice[i] * (GameData.World.CompanyBuyProgress[i] / GameDefine.CompanyProgress) * 0.5f * GameDefine.CompanyBonusFactor;
                    
                    canBonus = true;
                }

                if (canBonus)
                {
                    if (bonus > GameDefine.MaxCompanyBonus)
                    {
                        GameData.World.CompanyBonus[i] = GameDefine.MaxCompanyBonus;
                    }
                    else
                    {
                        GameData.World.CompanyBonus[i] = (int)bonus;
                    }
                }
            }
            if (canBonus)
            {
                RefreshCompany();
                SystemTip(LanguageBase.GetString(326));
            }

            RefreshCompany();
        }
    }

    //检查公司股价
    void CheckCompanyPrice()
    {
        // On the matching tick each price is multiplied by a random factor between
        // CompanyPriceAddFactor[0] and [1] and capped at maxMoney. The news line shows only once
        // the world is unlocked.
        int[] addTime = new int[5] { GameData.World.Time[0], GameData.World.Time[1], GameDefine.CompanyPriceChangeTime, 1, 1 }; //经过了多长时间(小时，天， 月，年)
        if (GetTimeLong(addTime) == 0)
        {
            for (int i = 0; i < GameData.World.CompanyPrice.Count; i++)
            {
                GameData.World.CompanyPrice[i] = (long)(GameData.World.CompanyPrice[i] * UnityEngine.Random.Range(GameDefine.CompanyPriceAddFactor[0], GameDefine.CompanyPriceAddFactor[1]));
                if (GameData.World.CompanyPrice[i] > GameDefine.maxMoney)
                {
                    GameData.World.CompanyPrice[i] = GameDefine.maxMoney;
                }
            }
            if(GameData.Npcs.Count > GameDefine.UnlockWorldNeedBotNum)
            {
                SystemMsg_Skill(LanguageBase.GetString(327));
            }

        }
    }

    //检查npc的公司工作
    void CheckCompanyRobot()
    {
        // Steps each company's npc through its states on wall-clock timers. State 0 waits
        // GetBlackTechTime and becomes 1. State 2 waits IntoLeaderTime, sets salary and the top
        // post, takes shares and becomes 3 or 5. State 4 waits the same time and only takes
        // shares. On the salary and payday ticks, every placed npc's salary drifts and all
        // salaries are paid together.
        bool checkSalary = false;
        bool checkGetMoney = false;
        int[] addTime = new int[5] { GameData.World.Time[0], GameData.World.Time[1], GameDefine.CompanyRobotSalaryChangeTime, 1, 1 }; //经过了多长时间(小时，天， 月，年)
        int[] addTime2 = new int[5] { GameData.World.Time[0], GameData.World.Time[1], GameDefine.CompanyRobotGetMoneyTime, 1, 1 }; //经过了多长时间(小时，天， 月，年)
        if (GetTimeLong(addTime2) == 0)
        {
            checkGetMoney = true;
        }
        if (GetTimeLong(addTime) == 0)
        {
            checkSalary = true;
        }

        int getMoney = 0;
        bool canAdd = false;
        for (int i = 0; i < GameData.World.CompanyRobotId.Count; i++)
        {
            int robotId = GameData.World.CompanyRobotId[i];
            
            if (GameData.World.CompanyRobotState[i] == 0)
            {
                if(GameData.IsTimeReady(GameData.World.StartGetCompanyBlackTechTime[i], GetCompanyRobotNeedTime(0, i)))
                {
                    //获取黑科技
                    GameData.World.CompanyReduceTime[i] = 0;
                    // The time cut from an ad is used up once the stage completes.
                    GameData.World.CompanyRobotState[i] = 1;
                    if(GameConfig.Company.BlackTechType[i] == 1)
                    {
                        // BlackTechType 1 marks the linked tech with 2 rather than 1, so it stays
                        // apart from researched techs in the checks for 1.
                        GameData.Player.TechUnlock[GameConfig.Company.BlackTechEffect[i]] = 2;//黑科技不象白科技显示在技能列表，而是+npc终end
                    }
                    GameData.World.GetCompanyBlackAward[i] = 2;
                    SystemTip_BlackTech(string.Format(LanguageBase.GetString(328), LanguageBase.GetString(GameConfig.Company.NameId[i])), i);
                    RefreshCompany();
                }
            }
            else if (GameData.World.CompanyRobotState[i] == 2)
            {
                if (GameData.IsTimeReady(GameData.World.StartIntoCompanyLeaderTime[i], GetCompanyRobotNeedTime(1, i)))
                {
                    GameData.World.CompanyReduceTime[i] = 0;
                    // Salary comes from GameData.GetNpcCompanyPay(robotId, 1), and the post is the
                    // last entry of CompanyPostInfoId.
                    GameData.Npc.CompanySalary[robotId] = GameData.GetNpcCompanyPay(robotId, 1);
                    int companySalary = GameData.Npc.CompanySalary[robotId];
                    GameData.Npc.CompanyPostId[robotId] = GameDefine.CompanyPostInfoId[GameDefine.CompanyPostInfoId.Length - 1];
                    float partGet = CheckCompanyRobotGetShare(i);
                    Debug.Log(partGet);
                    if (Game.GetComponent<UI_Company>().thisUI.gameObject.activeSelf)
                    {
                        Game.GetComponent<UI_Company>().UpdateUI();
                    }

                    string tip = string.Format(LanguageBase.GetString(329), LanguageBase.GetString(GameConfig.Company.NameId[i]));
                    SystemTip(tip);
                    CheckGoal();
                    RefreshCompany();
                }
            }else if(GameData.World.CompanyRobotState[i] == 4)
            {
                //“领导者”新工作状态,用于重新开始的总代理
                if (GameData.IsTimeReady(GameData.World.StartIntoCompanyLeaderTime[i], GetCompanyRobotNeedTime(1, i)))
                {
                    // State 4 repeats the leader wait without changing salary or post, then takes
                    // shares the same way; the message shows the tranche gained.
                    GameData.World.CompanyReduceTime[i] = 0;
                    float partGet = CheckCompanyRobotGetShare(i);
                    if (Game.GetComponent<UI_Company>().thisUI.gameObject.activeSelf)
                    {
                        Game.GetComponent<UI_Company>().UpdateUI();
                    }

                    string tip = string.Format(LanguageBase.GetString(330), LanguageBase.GetString(GameConfig.Company.NameId[i]), partGet);
                    SystemTip(tip);
                    CheckGoal();
                    RefreshCompany();
                }
            }

            if(robotId > -1)
            {
                canAdd = true;
                if (checkSalary)
                {
                    // Salary drifts by the same random range as share prices and is truncated to
                    // int.
                    GameData.Npc.CompanySalary[robotId] = (int)(GameData.Npc.CompanySalary[robotId] * UnityEngine.Random.Range(GameDefine.CompanyPriceAddFactor[0], GameDefine.CompanyPriceAddFactor[1]));
                }
                if (checkGetMoney)
                {
                    getMoney += GameData.Npc.CompanySalary[robotId];
                }
            }
        }
        if (canAdd)
        {
            if (checkSalary)
            {
                SystemMsg_Skill(LanguageBase.GetString(361));
            }
            if (checkGetMoney)
            {
                SystemMsg_Skill(LanguageBase.GetString(362));
            }
        }
        // Salaries reach money and the monthly total in one sum.
        if (getMoney > 0)
        {
            GameData.SetMoney(getMoney);
            GameData.SetMonthMoney(getMoney);
        }
    }

    //获取npc进度时间
    public static float GetCompanyRobotNeedTime(int timeType, int companyId)
    {
        // CompanyReduceTime 2 cuts the stage to one second. 1, set by a watched ad, applies
        // ReducedCompanyRobotNeedTimeFactor_AD, so 3600 with a factor of 0.25 gives 2700. 0 leaves
        // the config time. timeType 1 uses IntoLeaderTime and any other value uses
        // GetBlackTechTime.
        if (GameData.World.CompanyReduceTime[companyId] == 2)
        {
            return 1;
        }
        float factor = 1;
        if (GameData.World.CompanyReduceTime[companyId] == 1)
        {
            factor -= GameDefine.ReducedCompanyRobotNeedTimeFactor_AD;
        }

        float time = GameConfig.Company.GetBlackTechTime[companyId];
        if (timeType == 1)
        {
            time = GameConfig.Company.IntoLeaderTime[companyId];
        }

        return time * factor;
    }

    //获取npc剩余时间
    public static float GetCompanyRobotLeftTime(int timeType, int companyId)
    {
        float time = 0;
        string startTime = GameData.World.StartGetCompanyBlackTechTime[companyId];
        if (timeType == 1)
        {
            startTime = GameData.World.StartIntoCompanyLeaderTime[companyId];
        }

        // An empty start stamp counts as 0 seconds passed and gives the full time; a time already
        // passed gives 0.
        time = GetCompanyRobotNeedTime(timeType, companyId) - GetRealTimeLong(startTime);
        if (time < 0)
        {
            time = 0;
        }
        return time;
    }

    //检查robot获得的股份
    float CheckCompanyRobotGetShare(int companyId)
    {
        // Unless the company is already bought, each call adds the next tranche,
        // RobotGetShares[count], to the buy progress, capped at CompanyProgress, and moves the
        // count on. With tranches {10, 20, 30} the calls add 10, then 20, then 30, then nothing.
        float partGet = 0;
        if (!IsBoughtCompany(companyId))
        {
            int shareCount = GameData.World.CompanyRobotGetSharesCount[companyId];
            if (shareCount < GameDefine.RobotGetShares.Length)
            {
                partGet = GameDefine.RobotGetShares[shareCount];
                GameData.World.CompanyBuyProgress[companyId] += partGet;
                if (GameData.World.CompanyBuyProgress[companyId] > GameDefine.CompanyProgress)
                {
                    GameData.World.CompanyBuyProgress[companyId] = GameDefine.CompanyProgress;
                }
                GameData.World.CompanyRobotGetSharesCount[companyId] += 1;
            }
        }

        // State 3 means tranches remain; 5 means none remain or the company is fully bought. The
        // return is the tranche just added, or 0.
        if (GameData.World.CompanyRobotGetSharesCount[companyId] < GameDefine.RobotGetShares.Length)
        {
            GameData.World.CompanyRobotState[companyId] = 3;
        }
        else
        {
            GameData.World.CompanyRobotState[companyId] = 5;
        }
        if (GameData.World.CompanyBuyProgress[companyId] >= GameDefine.CompanyProgress)
        {
            GameData.World.CompanyRobotState[companyId] = 5;
        }

        return partGet;
    }


    //是否收购了公司
    public static bool IsBoughtCompany(int company)
    {
        // Progress is capped at CompanyProgress by CheckCompanyRobotGetShare, so reaching it means
        // bought.
        if (GameData.World.CompanyBuyProgress[company] >= GameDefine.CompanyProgress)
        {
            return true;
        }
        return false;
    }

    //是否值获得半数的黑科技效果
    public static bool CanGetHalfBlackTechEffect(int company)
    {
        // Half ownership has its own threshold, HalfBlackTechCondition; callers then apply the
        // fraction HalfBlackTechFactor of the tech's effect.
        if (GameData.World.CompanyBuyProgress[company] >= GameDefine.HalfBlackTechCondition)
        {
            return true;
        }
        return false;
    }

    //记录公司成就事件,用于status
    //eventType -- 0:大量资金投入新课程 1:我终end了第*位翻译员 2:我终end了第*位帮手 3:新客户(参数：客户数量) 4:曾经触及危机(参数：报错数)  5:完成科技研究 6:建立新公司
    public static void RecordEvent(int eventType, int param)
    {
        // Builds the localized text for the event type, shows it, and stores it in EventRecord
        // with the world year in front, as [year]text. An unknown type shows an empty text and
        // stores only the year prefix.
        string str = string.Empty;
        if (eventType == 0)
        {
            str = LanguageBase.GetString(363);
        }
        else if (eventType == 1)
        {
            str = string.Format(LanguageBase.GetString(364), LanguageBase.GetString(GameConfig.Work.TypeNameId[param]));
        }
        else if (eventType == 2)
        {
            str = string.Format(LanguageBase.GetString(365), LanguageBase.GetString(GameConfig.Work.TypeNameId[param]));
        }
        else if (eventType == 3)
        {
            str = string.Format(LanguageBase.GetString(366), param);
        }
        else if (eventType == 4)
        {
            str = string.Format(LanguageBase.GetString(367), param);
        }
        else if (eventType == 5)
        {
            str = string.Format(LanguageBase.GetString(368), LanguageBase.GetString(GameConfig.Technology.NameId[param]));
        }
        else if (eventType == 6)
        {
            str = string.Format(LanguageBase.GetString(369), GameData.GetCompanyName(param));
        }
        //显示消息
        SystemMsg_Skill(str);
        //加入status界面，不处理
        str = string.Format("[{0}]{1}", GameData.World.Time[0], str);
        GameData.Player.EventRecord.Add(str);
    }

    //检查目标
    public static void CheckGoal()
    {
        bool showtip = false;
        bool allDone = true;
        for (int i = 0; i < GameData.Player.Goal.Count; i++)
        {
            // A goal moves from 0 to 1 the first time its progress reaches 1. Its NeedRecord, when
            // above 0, is the RecordEvent type, and Condition is passed as the parameter.
            if (GameData.Player.Goal[i] == 0 && GetOneGoalProgress(i) >= 1f)
            {
                GameData.Player.Goal[i] = 1;
                SystemTip(string.Format(LanguageBase.GetString(370), LanguageBase.GetString(GameConfig.Goal.InfoId[i])));
                int record = GameConfig.Goal.NeedRecord[i];
                if(record > 0)
                {
                    int param = GameConfig.Goal.Condition[i];
                    RecordEvent(record, param);
                }
            }
            // The goal tip shows while any goal other than the two NeedRepair indices is at 1;
            // GetGoalsProgress counts any value other than 0 as done.
            if (i != GameDefine.NeedRepair_GoalIndex01 && i != GameDefine.NeedRepair_GoalIndex02 && GameData.Player.Goal[i] == 1)
            {
                showtip = true;
            }
            if (GameData.Player.Goal[i] == 0)
            {
                allDone = false;
            }
        }
        GameUI.Find("function/img_back/btn_goal/tip").gameObject.SetActive(showtip);

        // allDone needs every goal to be non-zero. The new-game button also shows without it once
        // the npc count reaches ShowNewGameBtnCondition.
        if (allDone)
        {
            // Only the first stage: game2's stages 2 and 3 stay once reached.
            if (GameData.Player.AllDone == 0) GameData.Player.AllDone = 1;
            GameUI.Find("function2/btn_newgame").gameObject.SetActive(true);
            GameUI.Find("function2/btn_newgame").GetComponent<Animator>().SetBool("over",true);
        }

        if(GameData.Npcs.Count >= GameDefine.ShowNewGameBtnCondition)
        {
            GameUI.Find("function2/btn_newgame").gameObject.SetActive(true);
        }
    }

    //获取单个目标的进度
    public static float GetOneGoalProgress(int goal)
    {
        // Returns one goal's progress in the range 0 to 1, by type. Type 0 is techs (unlocked
        // count over Condition, or one given tech unlocked); type 1 is npcs in work Condition over
        // Condition2. Type 2 is companies (npc state 3 or more, or bought) over Condition; type 3
        // is consciousness (highest value, or npcs at the cap) over Condition. Other combinations
        // give 0.
        float progress = 0;
        if (GameConfig.Goal.Type[goal] == 0)//技能
        {
            if (GameConfig.Goal.ConditionType[goal] == 0)
            {
                progress = (float)GameData.Player.UnlockTechNum / (float)GameConfig.Goal.Condition[goal];
            }
            else if (GameConfig.Goal.ConditionType[goal] == 1 && GameData.Player.TechUnlock[GameConfig.Goal.Condition[goal]] == 1)
            {
                progress = 1;
            }
        }
        else if (GameConfig.Goal.Type[goal] == 1)//npc
        {
            if (GameConfig.Goal.ConditionType[goal] == 0)
            {
                progress = (float)GameData.GetNpcNumByWorkType(GameConfig.Goal.Condition[goal]) / (float)GameConfig.Goal.Condition2[goal];
            }
        }
        else if (GameConfig.Goal.Type[goal] == 2)//公司
        {
            if (GameConfig.Goal.ConditionType[goal] == 0)
            {
                int companyNum = 0;
                for (int i = 0; i < GameData.World.CompanyRobotState.Count; i++)
                {
                    if (GameData.World.CompanyRobotState[i] >= 3)
                    {
                        companyNum += 1;
                    }
                }
                progress = (float)companyNum / (float)GameConfig.Goal.Condition[goal];
            }
            else if (GameConfig.Goal.ConditionType[goal] == 1)
            {
                progress = (float)GetBuyCompanyNum() / (float)GameConfig.Goal.Condition[goal];
            }
        }
        else if (GameConfig.Goal.Type[goal] == 3)//意识
        {
            if (GameConfig.Goal.ConditionType[goal] == 0)
            {
                progress = GameData.Player.MaxConsciousness / GameConfig.Goal.Condition[goal];
            }else if(GameConfig.Goal.ConditionType[goal] == 1)
            {
                progress = (float)GameData.Player.MaxConsciousnessNpcNum / (float)GameConfig.Goal.Condition[goal];
            }
        }

        // 7 of 5 unlocked techs gives 1.
        if (progress > 1)
        {
            progress = 1;
        }
        return progress;
    }

    //获取总体进度情况
    public static float GetGoalsProgress(int goalType)
    {
        // Returns the fraction of goals of one type that are non-zero, leaving out the two
        // NeedRepair indices; 3 done of 4 gives 0.75. With no goals of that type the float
        // division is 0/0, which is NaN.
        int doneNum = 0;
        int goalNum = 0;
        for (int i = 0; i < GameData.Player.Goal.Count; i++)
        {
            if (goalType == GameConfig.Goal.Type[i])
            {
                //排除两个公司目标
                if (i != GameDefine.NeedRepair_GoalIndex01 && i != GameDefine.NeedRepair_GoalIndex02)
                {
                    if (GameData.Player.Goal[i] != 0)
                    {
                        doneNum += 1;
                    }
                    goalNum += 1;
                }
            }
        }
        return (float)doneNum / (float)goalNum;
    }

    //获取收购公司个数
    public static int GetBuyCompanyNum()
    {
        int num = 0;
        for (int i = 0; i < GameData.World.CompanyBuyProgress.Count; i++)
        {
            if (IsBoughtCompany(i))
            {
                num++;
            }
        }
        return num;
    }

    //检查世界事件
    void CheckNews()
    {
        // Runs the calendar events, sends each configured news item on the tick that matches its
        // year, month and week, then looks for the newest news item still pending (State 0 with an
        // EffectiveTime).
        CheckEvent();
        CheckEventOther();
        for (int i = 0; i < GameConfig.News.InfoId.Length; i++)
        {
            int[] time = new int[5] { GameConfig.News.CreateTime_y[i], GameConfig.News.CreateTime_m[i], GameConfig.News.CreateTime_w[i], 1, 1 };
            if (GetTimeLong(time) == 0)//时间到了
            {
                GameNews.SendNewsById(i);
            }
        }

        bool canTip = false;
        for (int i = GameData.News.Info.Count - 1; i >= 0; i--)
        {
            if (GameData.News.EffectiveTime[i] > 0 && GameData.News.State[i] == 0)
            {
                // Only that newest pending item is checked on each tick. When its real-time window
                // has run out it is set to 2 and expired; the tip shows either way, because the
                // loop stops at the first pending item.
                float leftTime = GameData.News.EffectiveTime[i] - GetRealTimeLong(GameData.News.CreateTime[i]);
                if (leftTime < 0)//时间到了
                {
                    GameData.News.State[i] = 2;
                    GameNews.DealWithNewsOnExpired(i);
                }
                canTip = true;
                break;
            }
        }

        if(canTip)
        {
            GameUI.Find("function/img_back/btn_news/tip").gameObject.SetActive(true);
        }else
        {
            GameUI.Find("function/img_back/btn_news/tip").gameObject.SetActive(false);
        }
    }

    //世界日历事件处理
    void CheckEvent()
    {
        int[] nowTime = GameData.World.Time;
        // Only fields 2 to 4 of the clock are compared, so the tax news comes every month on that
        // date.
        if (GameDefine.TaxTime[0] == nowTime[2] && GameDefine.TaxTime[1] == nowTime[3] && GameDefine.TaxTime[2] == nowTime[4])
        {
            GameNews.SendNews(2);
            GameData.SetMonthMoney(-1);
        }
        //访问事件
        if(GameData.Npcs.Count >= GameDefine.VisitEventStartCondition && GameDefine.VisitTime[0] == nowTime[2] && GameDefine.VisitTime[1] == nowTime[3] && GameDefine.VisitTime[2] == nowTime[4]
            && UnityEngine.Random.Range(0, GameDefine.VisitEventProb[0]) > GameDefine.VisitEventProb[1])
        {
            GameNews.SendNews(3);
        }

        // Share-buy news needs BuyShareEventStartYear years since the world start, a share above
        // MinCurShare, and one of the two months on the set date.
        if (nowTime[0] - GameDefine.worldStartTime[0] >= GameDefine.BuyShareEventStartYear
            && GameData.Player.CurShare > GameDefine.MinCurShare &&
            (GameDefine.BuyShareEventTime_Month[0] == nowTime[1] || GameDefine.BuyShareEventTime_Month[1] == nowTime[1]) &&
            GameDefine.BuyShareEventTime[0] == nowTime[2] && GameDefine.BuyShareEventTime[1] == nowTime[3] && GameDefine.BuyShareEventTime[2] == nowTime[4])
        {
            GameNews.SendNews(4);
        }

        // A chance roll on each tick once npcs outnumber ConsciousnessEventCondition. One random
        // npc with State 2 or more, and one of its talents below the top, gains
        // ConsciousnessEventAwardParam levels, capped at the top. Its exp is set to the threshold
        // below the new level, so level 4 gets UpgradeNeedExp[3].
        if(GameData.Npcs.Count > GameDefine.ConsciousnessEventCondition
            && UnityEngine.Random.Range(0, GameDefine.ConsciousnessEventProb[0]) > GameDefine.ConsciousnessEventProb[1])
        {
            List<int> npcIds = new List<int>();
            List<List<int>> npcWorkIds = new List<List<int>>();
            foreach (int npcId in GameData.Npcs)
            {
                if (GameData.Npc.State[npcId] >= 2)
                {
                    bool canAdd = false;
                    List<int> workIds = new List<int>();
                    for (int j = 0; j < GameData.Npc.Talent.Count; j++)
                    {
                        if (GameData.Npc.Talent[j][npcId] < GameConfig.Work.UpgradeCost.Length - 1)
                        {
                            canAdd = true;
                            workIds.Add(j);
                        }
                    }
                    if (canAdd)
                    {
                        npcIds.Add(npcId);
                        npcWorkIds.Add(workIds);
                    }
                }
            }
            if (npcIds.Count > 0)
            {
                int npcIndex = UnityEngine.Random.Range(0, npcIds.Count);

                int npcId = npcIds[npcIndex];
                int workIndex = UnityEngine.Random.Range(0, npcWorkIds[npcIndex].Count);
                int workId = npcWorkIds[npcIndex][workIndex];

                int newLevel = GameData.Npc.Talent[workId][npcId];
                if (GameData.Npc.Talent[workId][npcId] < GameConfig.Work.UpgradeCost.Length - 1)
                {
                    newLevel = GameData.Npc.Talent[workId][npcId] + GameDefine.ConsciousnessEventAwardParam;
                    if (newLevel > GameConfig.Work.UpgradeCost.Length - 1)
                    {
                        newLevel = GameConfig.Work.UpgradeCost.Length - 1;
                    }
                }
                GameData.Npc.Talent[workId][npcId] = newLevel;
                GameData.Npc.TalentExp[workId][npcId] = GameConfig.Work.UpgradeNeedExp[newLevel - 1];
                string tip = string.Format(LanguageBase.GetString(371), GameData.Npc.Name[npcId], LanguageBase.GetString(GameConfig.Work.TypeNameId[workId]), GameDefine.ConsciousnessEventAwardParam);
                SystemTip_Npc(tip, npcId);
            }
        }


        // Sell-item news comes in any of three months on the set date.
        if ((GameDefine.SellItemEventTime_Month[0] == nowTime[1] || GameDefine.SellItemEventTime_Month[1] == nowTime[1] || GameDefine.SellItemEventTime_Month[2] == nowTime[1])
            && GameDefine.SellItemEventTime[0] == nowTime[2] && GameDefine.SellItemEventTime[1] == nowTime[3] && GameDefine.SellItemEventTime[2] == nowTime[4])
        {
            GameNews.SendNews(5);
        }

    }

    //处理其他事件
    void CheckEventOther()
    {
        int[] nowTime = GameData.World.Time;
        // At this date in month 12 the year's income becomes last year's, and the counter starts
        // again.
        if (nowTime[1] == 12 && nowTime[2] == 4 && nowTime[3] == 15 && nowTime[4] == 4)
        {
            GameData.Player.LastYearMoney = GameData.Player.YearMoney;
            GameData.Player.YearMoney = 0;
        }
        //派发红利
        if(GameData.Player.CurShare < 100 && nowTime[1] == GameDefine.DividendsTime[0] && nowTime[2] == GameDefine.DividendsTime[1] && nowTime[3] == GameDefine.DividendsTime[2] && nowTime[4] == GameDefine.DividendsTime[3])
        {
            // The part of last year's income not covered by the player's share is deducted:
            // 1,000,000 with a share of 70 costs 300,000. The product is taken before dividing by
            // 100.
            long dividend = (long)(GameData.Player.LastYearMoney * (100 - GameData.Player.CurShare) / 100);
            GameData.SetMoney_L(-dividend);
            SystemTip(string.Format(LanguageBase.GetString(372), GameData.Player.LastYearMoney, dividend));
        }

        //检查消息误导有效期
        if (GameData.IsTimeReady(GameData.Player.RobotNoError, GameDefine.SellItemEventEffectTime))
        {
            // RobotNoError holds the start stamp of the no-error effect; once
            // SellItemEventEffectTime has passed it clears and error rolls resume.
            GameData.Player.RobotNoError = string.Empty;
        }
    }

    //获取实际能购买的股权数
    public static float GetPlayerLeftShare()
    {
        // Returns the smaller of BuyShareEventShare and the share above MinCurShare: a share of
        // 60, a minimum of 51 and an event size of 20 give 9.
        float share = GameDefine.BuyShareEventShare;
        if (GameData.Player.CurShare - GameDefine.MinCurShare < GameDefine.BuyShareEventShare)
        {
            share = GameData.Player.CurShare - GameDefine.MinCurShare;
        }
        return share;
    }


    //领取黑科技奖励
    void CheckBlackAward()
    {
        //获取领取黑科技奖励
        if (GameData.Player.BlackAwardLeftTime < 0)
        {
            // A negative countdown restarts at BlackAwardTime; otherwise it drops by one per tick.
            // At 0 the gems from techs 40 and 41 are paid, in full when researched or in part
            // through company shares, and the countdown restarts. With no award the countdown
            // stays at 0, so the check repeats on every tick until one of them applies.
            GameData.Player.BlackAwardLeftTime = GameDefine.BlackAwardTime;
        }
        else if (GameData.Player.BlackAwardLeftTime > 0)
        {
            GameData.Player.BlackAwardLeftTime--;
        }
        if (GameData.Player.BlackAwardLeftTime > 0)
        {
            return;
        }

        int techId = 40;
        int techId2 = 41;
        int gemAward = 0;
        if (GameData.Player.TechUnlock[techId] == 1)
        {
            gemAward = (int)GameConfig.Technology.Effect[techId];
        }else if(CanGetHalfBlackTechEffect(GameConfig.Technology.CompanyId[techId]))
        {
            gemAward = (int)(GameConfig.Technology.Effect[techId] * GameDefine.HalfBlackTechFactor);
        }
        if (GameData.Player.TechUnlock[techId2] == 1)
        {
            gemAward += (int)GameConfig.Technology.Effect[techId2];
        }else if(CanGetHalfBlackTechEffect(GameConfig.Technology.CompanyId[techId2]))
        {
            gemAward += (int)(GameConfig.Technology.Effect[techId2] * GameDefine.HalfBlackTechFactor);
        }

        if (gemAward <= 0)
        {
            return;
        }
        GameData.SetGem(gemAward);
        GameData.Player.BlackAwardLeftTime = GameDefine.BlackAwardTime;
    }

    //经过UI显示提示兑换钻石信息,游戏进入game界面后调用
    public void ShowExchangeGemTip()
    {
    }

    public void EnterGame2_ExchangeGem()
    {
    }

    //检查奖励领取
    void CheckAward()
    {
        // The ad reward countdown also runs in ticks, but it stops at 0 and waits; only GetADAward
        // restarts it. At 0 the countdown text is hidden and the button's animator is set to
        // canget.
        Award.Find("time").gameObject.SetActive(true);

        //检查++
        if (GameData.Player.AwardLeftTime < 0)
        {
            GameData.Player.AwardLeftTime = GameDefine.awardTime;
        }
        else if (GameData.Player.AwardLeftTime > 0)
        {
            GameData.Player.AwardLeftTime--;
        }

        //到点提示
        if (GameData.Player.AwardLeftTime == 0)
        {
            ShowBtns();
            Award.Find("time").gameObject.SetActive(false);
            if(Award.parent.gameObject.activeSelf && Award.gameObject.activeSelf)
            {
                Award.GetComponent<Animator>().SetBool("canget", true);
            }
        }else
        {
            if (Award.parent.gameObject.activeSelf && Award.gameObject.activeSelf)
            {
                Award.GetComponent<Animator>().SetBool("canget", false);
            }
        }
        // GetCountdown returns an empty string at 0, so the text clears.
        Award.Find("time").GetComponent<Text>().text = GetCountdown(GameData.Player.AwardLeftTime);
    }

    //观看视频
    public void ViewAd(int viewType)
    {
        // Each type marks its request as pending before the ad plays. Type 0 is the reward,
        // allowed only when its countdown is 0. Types 1 and 2 are production and research time,
        // refused if already cut. Type 3 is a company, whose id must already be in viewAD_Company.
        bool isReady = false;
        if (viewType == 0)
        {
            if(GameData.Player.AwardLeftTime == 0)
            {
                viewAD_Award = 0;
                isReady = true;
            }else
            {
                string tip = string.Format(LanguageBase.GetString(373), GameData.Player.AwardLeftTime);
                SystemMsg(tip);
            }
        }
        else if (viewType == 1)
        {
                if (GameData.Player.IsViewAD_ReduceProduceTime == 1)
                {
                    SystemMsg(LanguageBase.GetString(374));
                    return;
                }
                GameData.Player.IsViewAD_ReduceProduceTime = 0;
                isReady = true;
        }
        else if (viewType == 2)
        {
            if (GameData.Player.IsViewAD_ReduceResearchTime == 1)
            {
                SystemMsg(LanguageBase.GetString(374));
                return;
            }
            GameData.Player.IsViewAD_ReduceResearchTime = 0;
            isReady = true;
        }
        else if (viewType == 3)
        {
            // If that company's time was already cut, the request is dropped and viewAD_Company
            // cleared.
            if (viewAD_Company > -1 && GameData.World.CompanyReduceTime[viewAD_Company] == 1)
            {
                SystemMsg(LanguageBase.GetString(374));
                viewAD_Company = -1;
                return;
            }
            isReady = true;
        }
        if (isReady)
        {
            // Only a ready request shows the rewarded ad; the grant comes later through
            // ViewAdSuccess.
            Game.GetComponent<Ads>().ShowRewardAd();
        }
    }

    //观看视频成功
    public static void ViewAdSuccess()
    {
        // Grants the first pending request in a fixed order: production, then research, then
        // reward, then company. Only one is granted per success.
        if (GameData.Player.IsViewAD_ReduceProduceTime == 0)
        {
            GameData.Player.IsViewAD_ReduceProduceTime = 1;
            Game.GetComponent<UI_Npc>().CloseReduce();
            SystemMsg(LanguageBase.GetString(554));
        }
        else if (GameData.Player.IsViewAD_ReduceResearchTime == 0)
        {
            GameData.Player.IsViewAD_ReduceResearchTime = 1;
            Game.GetComponent<UI_Technology>().CloseReduce();
            SystemMsg(LanguageBase.GetString(554));
        }else if(viewAD_Award == 0)
        {
            viewAD_Award = 1;
            RefreshADAwardUI();
        }
        else if(viewAD_Company > -1)
        {
            GameData.World.CompanyReduceTime[viewAD_Company] = 1;
            viewAD_Company = -1;
            Game.GetComponent<UI_Company>().CloseReduce();
            SystemMsg(LanguageBase.GetString(554));
        }
    }

    //获得ad奖励
    public void GetADAward()
    {
        // A roll above awardGemProb[1] gives awardGem gems; otherwise awardMoney is scaled by
        // GameData.GetMoneyScale() and truncated. The countdown then restarts.
        if (UnityEngine.Random.Range(0, GameDefine.awardGemProb[0]) > GameDefine.awardGemProb[1])
        {
            GameData.SetGem(GameDefine.awardGem);
            GameData.SetAllGem(GameDefine.awardGem);
            SystemMsg_Big(LanguageBase.GetString(375));
        }
        else
        {
            int moneyGet = (int)(GameDefine.awardMoney * GameData.GetMoneyScale());
            GameData.SetMoney(moneyGet);
            SystemMsg(LanguageBase.GetString(375));
        }
        RefreshInformation();
        viewAD_Award = -1;
        GameData.Player.AwardLeftTime = GameDefine.awardTime;
    }

    //刷新领取奖励界面
    public static void RefreshADAwardUI()
    {
        if (Game.GetComponent<UI_Award>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_Award>().CloseChoice();
            Game.GetComponent<UI_Award>().RefreshUI();
        }
    }

    //免广告
    public static void RemoveAD()
    {
        // The purchase is kept in PlayerPrefs under removedAD, not in the save.
        PlayerPrefs.SetString("removedAD", "buy");

        Game.GetComponent<UI_Award>().RefreshUI();
    }

    //检测是否购买免广告
    public static bool IsADRemoved()
    {
        if (PlayerPrefs.GetString("removedAD") == "buy")
        {
            return true;
        }
        return false;
    }

    //商品是否已购买
    public static bool IsGoodBought(int iapid)
    {
        // Each product is marked by its IAPID key holding buy.
        if (PlayerPrefs.GetString(GameConfig.Pay.IAPID[iapid]) == "buy")
        {
            return true;
        }
        return false;
    }

    //购买成功
    public void BuySuccess(int payId)
    {
        // Closes the waiting mask first, and refuses a product already recorded. Product 0 removes
        // ads, and the others add IAPParam gems. Only products with DiscountId above -1 are
        // recorded, so the others can be bought again.
        CloseBuyMask();
        //限购
        if(IsGoodBought(payId))
        {
            SystemMsg(LanguageBase.GetString(446));
            return;
        }

        //处理购买结果
        if(payId == 0)
        {
            RemoveAD();
        }else
        {
            GameData.SetGem(GameConfig.Pay.IAPParam[payId]);
        }

        //记录限购商品
        if(GameConfig.Pay.DiscountId[payId] > -1)
        {
            PlayerPrefs.SetString(GameConfig.Pay.IAPID[payId], "buy");
        }
        GameData.Save();
        Game.GetComponent<UI_Pay>().UpdateUI();
        SystemMsg(LanguageBase.GetString(545));
    }

    //购买失败
    public void BuyFaild()
    {
        CloseBuyMask();
        SystemMsg(LanguageBase.GetString(546));
    }

    //等待购买消息
    public void ShowBuyMask(int buytype)
    {
        // The mask closes itself after 8 seconds, or 9 for type 1, and world time is paused
        // meanwhile.
        float time = 8;
        string tip = LanguageBase.GetString(552);
        if(buytype == 1)
        {
            time = 9;
            tip = LanguageBase.GetString(548);
        }
        UI_Restore.Find("window/tip").GetComponent<Text>().text = tip;
        UI_Restore.gameObject.SetActive(true);
        WorldTimePause();
        Invoke("CloseBuyMask", time);
    }

    //关闭
    public void CloseBuyMask()
    {
        // Cancelling the pending Invoke lets an early result close the mask without a second close
        // later.
        CancelInvoke("CloseBuyMask");
        WorldTimeContinue();
        UI_Restore.gameObject.SetActive(false);
    }



    //初始化分享奖励日期
    public static void ShareInit()
    {
        // Marks today and the next shareAwardTimes - 1 days as canget in PlayerPrefs, keyed by the
        // date text.
        for (int i = 0; i < GameDefine.shareAwardTimes; i++)
        {
            DateTime date = DateTime.Today.AddDays(i);//用Adddays实现加减天数
            PlayerPrefs.SetString(date.ToString("yyyy-MM-dd"), "canget");
        }
    }

    //分享完成
    public static void FinishShare()
    {
        if (CanGetShareAwardToday())
        {
            GetShareAward();
        }
    }

    //今天是否领取了奖励
    public static bool GotShareAwardToday()
    {
        if(PlayerPrefs.GetString(DateTime.Today.ToString("yyyy-MM-dd")) == "got")
        {
            return true;
        }
        return false;
    }

    //今天是否可以领取奖励
    public static bool CanGetShareAwardToday()
    {
        // Today's key must be canget and awards must remain; GetShareAward then changes the key to
        // got.
        if (GameData.Player.ShareAwardLeft > 0)
        {
            if (PlayerPrefs.GetString(DateTime.Today.ToString("yyyy-MM-dd")) == "canget")
            {
                return true;
            }
        }
        return false;
    }

    //领取奖励
    public static void GetShareAward()
    {
        // Pays the gems, uses up one award, marks today as got, saves, and redraws the tips.
        GameData.SetGem(GameDefine.shareAwardGem);
        GameData.Player.ShareAwardLeft--;
        Game.GetComponent<UI_Share>().CloseWindow();
        SystemTip(string.Format(LanguageBase.GetString(376), GameDefine.shareAwardGem));//获取钻石
        PlayerPrefs.SetString(DateTime.Today.ToString("yyyy-MM-dd"), "got");
        GameData.Save();
        CheckShare();
    }

    //检查是否可以领取
    public static void CheckShare()
    {
        if (CanGetShareAwardToday())
        {
            GameUI.Find("function/img_back/btn_setting/tip").gameObject.SetActive(true);
            GameUI.Find("ui_setting/window/btns/btn_share/tip").gameObject.SetActive(true);
        }
        else
        {
            GameUI.Find("function/img_back/btn_setting/tip").gameObject.SetActive(false);
            GameUI.Find("ui_setting/window/btns/btn_share/tip").gameObject.SetActive(false);
        }

        // While the follow award is unclaimed, the follow button, its tip and the settings tip all
        // show, overriding the share result above.
        if (GameData.Player.GetFocusAward == 0)
        {
            GameUI.Find("ui_setting/window/btns/btn_focus").gameObject.SetActive(true);
            GameUI.Find("ui_setting/window/btns/btn_focus/tip").gameObject.SetActive(true);
            GameUI.Find("function/img_back/btn_setting/tip").gameObject.SetActive(true);
        }
        else
        {
            GameUI.Find("ui_setting/window/btns/btn_focus/tip").gameObject.SetActive(false);
        }

        // A missing key for today, which PlayerPrefs reads as an empty string, sets the remaining
        // share awards to 0.
        if (PlayerPrefs.GetString(DateTime.Today.ToString("yyyy-MM-dd")) == string.Empty)
        {
            GameData.Player.ShareAwardLeft = 0;
        }
    }


    //内购
    public static void Buy()
    {

    }


    //政策研究过程，定时器
    void Studying()
    {

        //处理npc生产进度
        CheckNpcProduceProgress();

        //处理部门研究progress
        CheckResearchProgress();

        //处理Npc，学习课程、完成课程等
        CheckNpc();

        //处理奖励
        CheckAward();

        //处理实验设备制造进度
        CheckLabDevice();

        //处理人类
        CheckHuman();

        //处理实验室脏乱差
        CheckLab();

        //处理公司事务
        CheckCompany();

        //处理领取黑科技奖励
        CheckBlackAward();

        //刷新信息数据
        RefreshInformation();

        //刷新时间滑槽
        RefreshTimeSlider();

        //Check人类信息
        CheckHumanInfo();

        //刷新世界界面信息
        RefreshWorldSceneInfo();

        //检查difajingshu按钮提示
        CheckTechBtnTip();

        //检查世界事件
        CheckNews();

        //处理自动学习
        CheckNpcAutoStudy();

        //检查设备提升使用按钮提示
        CheckBtnDeviceTip();

        //自动保存
        CheckAutoSave();
    }


    //初始化场景
    void InitScene()
    {
        // Invoked half a second after Start: picks the starting view, builds the lab npc objects
        // and sets their study bars.
        OpenWorldMap(0);
        RefreshAllLab();
        CheckNpcStudy();
        //检查实验室扩增成果
        InitLabDevice();

    }

    //初始化UI
    void InitUI()
    {
        //欢迎界面
        CheckFirstEnter();

        //刷新界面数据
        RefreshInformation();

        //刷新时间滑槽
        RefreshTimeSlider();

        //分享
        CheckShare();

        //按钮奖励显示
        ShowBtns();

        //抽奖红点
        CheckCanChou();

        CheckGoal();

        // Opens the goal window at start while AllDone is 1.
        CheckAllDone();
    }

    //初始化变量
    void InitVariable()
    {
        // Static fields keep their values across scene loads, so Start resets them here along with
        // the instance timers listed.
        timekeeping = 0;
        timekeeping_autosave = 0;
        timekeeping_autostudy = 0;
        showBtnOutsideTip = false;
        rubbishLabId = 0;
        IsCompanyInit = false;
        IsManualStudy = false;
        Ani_GetMoneyNum = 0;
        Ani_SkillMsg = 0;
        Ani_Msg = 0;
        viewAD_Award = -1;
        viewAD_Company = -1;
    }

    //显示前摄像机遮罩
    public void ShowUICover(float time)
    {
        // ui_cover stays up for time seconds and is hidden again through Invoke.
        GameUI.Find("ui_cover").gameObject.SetActive(true);
        Invoke("HideUICover", time);
    }

    public void HideUICover()
    {
        GameUI.Find("ui_cover").gameObject.SetActive(false);
    }

    //显示主界面按钮
    public static void ShowMainUIBtns(bool show)
    {
        // function2 exists only in the scene named game, so it is switched only there.
        GameObject.Find("Canvas/UI/function").gameObject.SetActive(show);
        if (SceneManager.GetActiveScene().name == "game")
        {
            GameObject.Find("Canvas/UI/function2").gameObject.SetActive(show);
        }
    }

    //检查all done
    private void CheckAllDone()
    {
        if (GameData.Player.AllDone == 1)
        {
            Game.GetComponent<UI_Goal>().OpenWindow();
        }
    }

    //刷新数据
    public static void RefreshInformation()
    {
        // The texts are written as plain numbers first because ColorMoney parses them back.
        GameUI.Find("information/money/num").GetComponent<Text>().text = GameData.Player.Money.ToString();
        GameUI.Find("information/gem/num").GetComponent<Text>().text = GameData.Player.Gem.ToString();
        ColorMoney(GameUI.Find("information/money/num").gameObject);
        ColorMoney(GameUI.Find("information/gem/num").gameObject);

        GameUI.Find("information/time/year").GetComponent<Text>().text = GameData.World.Time[0].ToString();//年份
        // The week of the year comes from GetWeeks.
        GameUI.Find("information/time/week").GetComponent<Text>().text = string.Format(LanguageBase.GetString(10), GetWeeks().ToString());

    }


    //时间滑槽
    void RefreshTimeSlider()
    {
        //一周几天？
        GameUI.Find("information/time/Slider").GetComponent<Slider>().value = ((GameData.World.Time[3] - 1)*5 + GameData.World.Time[4]) / 75f;
    }

    //打印  一千万以上显示多少M
    public static string GetSimplifyNum(int num)
    {
        // Below ten million the number is printed as it is; 12,345,678 becomes 12.3M.
        if (num < 10000000)
        {
            return num.ToString();
        }
        else
        {
            return (num / 1e6f).ToString("f1") + "M";
        }
    }

    //显示金钱和钻石加法按钮
    public static void ShowInformation(bool isShow)
    {
        GameUI.Find("information/money/getmore").gameObject.SetActive(isShow);
        GameUI.Find("information/gem/getmore").gameObject.SetActive(isShow);
    }

    //显示抽奖label(1:24:36)
    public static string GetCountdown(float t)
    {
        // Rounds to whole seconds and splits them into hours, minutes and seconds: 125 gives 2:05
        // and 45 gives 0:45. 0 or less gives an empty string.
        int total = (int)Mathf.Round(t);
        int h = 0, m = 0, s = 0;
        if (total < 60)
        {
            s = total;
        }
        else if (total < 3600)
        {
            m = total / 60;
            s = total - m * 60;
        }
        else
        {
            h = total / 3600;
            m = (total - h * 3600) / 60;
            s = total - h * 3600 - m * 60;
        }
        if (total <= 0)
        {
            return string.Empty;
        }
        if (h > 0)
        {
            // Minutes and seconds are padded to two digits, so 3605 seconds shows as "1:00:05".
            return h.ToString() + ":" + m.ToString("00") + ":" + s.ToString("00");
        }
        return m.ToString() + ":" + s.ToString("00");
    }

    //按钮是否出现
    public static void ShowBtns()
    {
        //奖励按钮
        if (GetTimeLong(GameDefine.showAwardShareBtnTime) >= 0)
        {

            // The award button shows once the world clock reaches showAwardShareBtnTime, that is,
            // when GetTimeLong is 0 or more.
            GameUI.Find("function2/btn_award").gameObject.SetActive(true);
        }
        else
        {
            GameUI.Find("function2/btn_award").gameObject.SetActive(false);
        }

        //外出世界按钮
        if (GameData.Player.IsFirstRobotGotoWork == 1)
        {
            // The outside button stays locked until the first npc has gone to work.
            GameUI.Find("function2/btn_outside/lock").gameObject.SetActive(false);
        }
        else
        {
            GameUI.Find("function2/btn_outside/lock").gameObject.SetActive(true);
        }
    }

    //检查人类信息提示红点
    void CheckHumanInfo()
    {
        // The human tip shows when any work has a resistance level above 0 or any working npc is
        // stopped by a work error (ErrorState 2).
        bool isShow = false;
        for (int i = 0; i < GameData.World.HumanReplyLevel.Length; i++)
        {
            if (GameData.World.HumanReplyLevel[i] > 0)
            {
                isShow = true;
                break;
            }
        }
        foreach (int i in GameData.Npcs)
        {
            if (GameData.Npc.State[i] == 2 && GameData.Npc.ErrorState[i] == 2)
            {
                isShow = true;
                break;
            }
        }
        GameUI.Find("function2/btn_outside/tip_human").gameObject.SetActive(isShow);
    }


    //是否新发放奖励图标
    public static void CheckCanChou()
    {
        // The lottery badge shows when no cooldown is running and gems reach ChouCostGem.
        if (GameData.Player.Chou_Time == string.Empty && GameData.Player.Gem >= GameDefine.ChouCostGem)
        {
            GameUI.Find("function/img_back/btn_npc/tip_m").gameObject.SetActive(true);
            Game.GetComponent<UI_Npc>().thisUI.Find("window/btn_chou/tip").gameObject.SetActive(true);
        }
        else
        {
            GameUI.Find("function/img_back/btn_npc/tip_m").gameObject.SetActive(false);
            Game.GetComponent<UI_Npc>().thisUI.Find("window/btn_chou/tip").gameObject.SetActive(false);
        }
    }

    //时间逻辑开始
    public static void WorldTimeContinue()
    {
        TimeGo = true;
    }

    //时间逻辑暂停
    public static void WorldTimePause()
    {
        TimeGo = false;
    }

    public void WorldTimeContinue2()
    {
        WorldTimeContinue();
    }

    //暂停游戏
    public static void Pause()
    {
    }

    //恢复游戏
    public static void Resume()
    {
    }

    //计算时间距离
    public static int GetTimeLong(int[] time)
    {
        // Turns the difference between the world clock and the given date into ticks, weighting
        // the fields 3600, 300, 75, 5 and 1. A clock of {Y, 3, 2, 4, 1} against {Y, 3, 1, 1, 1}
        // gives 75 + 15 = 90. Equal dates give 0, which callers read as the moment arriving.
        return (GameData.World.Time[0] - time[0]) * 3600 + (GameData.World.Time[1] - time[1]) * 300 + (GameData.World.Time[2] - time[2]) * 75 + (GameData.World.Time[3] - time[3]) * 5 + (GameData.World.Time[4] - time[4]);
    }

    //计算和现实中时间距离（秒）
    public static float GetRealTimeLong(string time)
    {
        // Parses the stamp with Convert.ToDateTime, which uses the current culture, and returns
        // the absolute gap to now in seconds, so a stamp in the future also counts upward. An
        // empty stamp gives 0.
        if (time == string.Empty)
        {
            return 0;
        }
        DateTime stampTime = Convert.ToDateTime(time);
        DateTime nowTime = System.DateTime.Now;
        TimeSpan stampSpan = new TimeSpan(stampTime.Ticks); //实例化TimeSpan对象
        TimeSpan nowSpan = new TimeSpan(nowTime.Ticks); //实例化TimeSpan对象
        TimeSpan difference = stampSpan.Subtract(nowSpan).Duration();
        return (float)difference.TotalSeconds;
    }

    //第几周
    public static int GetWeeks()
    {
        // Takes the ticks since worldStartTime, keeps the part inside the current 3600-tick year,
        // and counts 75-tick weeks from 1: 150 ticks into the year is week 3.
        int allTime = GetTimeLong(GameDefine.worldStartTime);
        allTime %= 3600;//这一年过了几天
        int weeks = allTime / 75 + 1;
        return weeks;
    }


    //是否播放音效
    public static bool IsSoundOn()
    {
        // A key never set reads as an empty string, so sound and music count as off until they are
        // turned on.
        if (PlayerPrefs.GetString("SoundOn") == "yes")
        {
            return true;
        }
        return false;
    }

    //是否播放音乐
    public static bool IsMusicOn()
    {
        if (PlayerPrefs.GetString("MusicOn") == "yes")
        {
            return true;
        }
        return false;
    }

    public void SoundOn(bool state)
    {
        if (state)
        {
            PlayerPrefs.SetString("SoundOn", "yes");
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "no");
        }
    }

    public void MusicOn(bool state)
    {
        // Also mutes or unmutes the BackgroundMusic object at once.
        if (state)
        {
            PlayerPrefs.SetString("MusicOn", "yes");
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "no");
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute = true;
        }
    }

    public static void MusicInit()
    {
        if (IsMusicOn())
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute = true;
        }
    }

    //自动保存
    public void AutoSaveOn(bool state)
    {
        if (state)
        {
            PlayerPrefs.SetString("AutoSaveOn", "yes");
        }
        else
        {
            PlayerPrefs.SetString("AutoSaveOn", "no");
        }
    }

    public static bool IsAutoSaveOn()
    {
        if (PlayerPrefs.GetString("AutoSaveOn") == "yes")
        {
            return true;
        }
        return false;
    }

    void CheckAutoSave()
    {
        // Counts ticks and saves every perAutoSaveTime ticks while autosave is on. It runs last in
        // Studying, so the save holds the whole tick.
        timekeeping_autosave += 1;
        if (timekeeping_autosave >= GameDefine.perAutoSaveTime)
        {
            timekeeping_autosave = 0;
            if (IsAutoSaveOn())
            {
                GameData.Save();
            }
        }
    }

    //联系我们
    public void ContactUs()
    {
        SystemTip(LanguageBase.GetString(378));
    }

    void OtherEvent()
    {
    }

    //去评论
    public void ToReview()
    {
        // The review flag is stored first; the review window reloads its data two seconds later.
        PlayerPrefs.SetString("review", "yes");
        Debug.Log("ToReview");
        GameUI.Find("ui_setting/window/btns/btn_review/tip").gameObject.SetActive(false);
        CheckShare();
        Invoke("RefreshReviewUI", 2f);
    }

    void RefreshReviewUI()
    {
        Game.GetComponent<UI_Review>().LoadData();
    }

    //领取点评奖励
    public void GetReviewaward()
    {
        // Paid only once: the review flag must be set and the award flag must not be.
        if (IsPlayerReview() && !IsPlayerGetReviewAward())
        {
            PlayerPrefs.SetString("getreviewaward", "yes");
            GameData.SetGem(GameDefine.reviewAwardGem);
        }
        Game.GetComponent<UI_Review>().CloseWindow();
    }

    //玩家已经点评
    public static bool IsPlayerReview()
    {
        if (PlayerPrefs.GetString("review") == "yes")
        {
            return true;
        }
        return false;
    }

    //玩家已经领取评论奖励
    public static bool IsPlayerGetReviewAward()
    {
        if (PlayerPrefs.GetString("getreviewaward") == "yes")
        {
            return true;
        }
        return false;
    }

    //打开评论界面
    public void CheckOpenReivewUI()
    {
    }

    //打开评论界面
    public void OpenReivewUI()
    {
        Game.GetComponent<UI_Review>().OpenWindow();
    }

    //关闭评论界面
    public void CloseReivewUI()
    {
        Game.GetComponent<UI_Review>().CloseWindow();
    }

    //系统消息
    public static void SystemMsg(string msg)
    {
        // Each of these helpers finds the Game object by name on every call.
        GameObject.Find("Game").GetComponent<SystemMsg>().Msg(msg, false);
    }

    public static void SystemMsg_Big(string msg)
    {
        GameObject.Find("Game").GetComponent<SystemMsg>().Msg(msg,true);
    }

    public static void SystemMsg_Skill(string msg)
    {
        GameObject.Find("Game").GetComponent<SystemMsg>().Msg_Skill(msg);
    }

    //提示
    public static void SystemTip(string tip)
    {
        GameObject.Find("Game").GetComponent<SystemTip>().ShowTip(tip,false);
    }

    //世界事件
    public static void SystemTip_News(string tip)
    {
        GameObject.Find("Game").GetComponent<SystemTip>().ShowTip(tip, true);
    }

    //事件跟踪npc
    public static void SystemTip_Npc(string tip, int npcId)
    {
        GameObject.Find("Game").GetComponent<SystemTip>().SystemTip_Npc(tip, npcId);
    }

    //事件跟踪公司
    public static void SystemTip_BlackTech(string tip, int comId)
    {
        GameObject.Find("Game").GetComponent<SystemTip>().SystemTip_BlackTech(tip, comId);
    }

    //提示经过兑换钻石
    public static void SystemTip_ExchangeGem(string tip)
    {
        GameObject.Find("Game").GetComponent<SystemTip>().SystemTip_ExchangeGem(tip);
    }

    //消费计算
    public static void ColorCost(int cost1, long cost2, int totalType, GameObject costobj)
    {
        // When cost1 is above -1 it is compared, otherwise the long cost2, against money for type
        // 0 or gems for type 1. Any other type counts as affordable.
        bool canBuy = true;
        if (totalType == 0)//money
        {
            if (cost1 > -1)
            {
                if (cost1 > GameData.Player.Money)
                {
                    canBuy = false;
                }
            }
            else if (cost2 > GameData.Player.Money)
            {
                canBuy = false;
            }
        }
        else if (totalType == 1)//gem
        {
            if (cost1 > -1)
            {
                if (cost1 > GameData.Player.Gem)
                {
                    canBuy = false;
                }
            }
            else if (cost2 > GameData.Player.Gem)
            {
                canBuy = false;
            }
        }

        if (canBuy)
        {
            costobj.GetComponent<Text>().color = GameDefine.Text_CostNormal;
        }
        else
        {
            costobj.GetComponent<Text>().color = GameDefine.Text_CostNotEnough;
        }
    }

    //金钱颜色
    public static void ColorMoney(GameObject moneyobj)
    {
        // Parses the text, so it must hold plain digits. The colour changes at 1e7, 1e8, 1e9 and
        // 1e10, and from 1e10 the text is rewritten in billions: 12,500,000,000 shows as 12.50 B.
        long value = long.Parse(moneyobj.GetComponent<Text>().text);
        if (value >= 10000000000)
        {
            moneyobj.GetComponent<Text>().color = GameDefine.Text_Money[4];
            moneyobj.GetComponent<Text>().text = (value / 1e9f).ToString("f2") + " B";
        }else if(value >= 1000000000)
        {
            moneyobj.GetComponent<Text>().color = GameDefine.Text_Money[3];
        }
        else if (value >= 100000000)
        {
            moneyobj.GetComponent<Text>().color = GameDefine.Text_Money[2];
        }
        else if (value >= 10000000)
        {
            moneyobj.GetComponent<Text>().color = GameDefine.Text_Money[1];
        }
        else
        {
            moneyobj.GetComponent<Text>().color = GameDefine.Text_Money[0];
        }
    }

    //播放动画
    public static void PlayUIAni(int anitype, int num, bool big)
    {
        // A zero or negative amount plays nothing.
        if (num <= 0)
        {
            return;
        }
            
        Game.GetComponent<UI_Ani>().PlayGetMoney(anitype, num, big);//获得金钱
    }
    public static void PlayUIAni_L(int anitype, long num, bool big)
    {
        if (num <= 0)
        {
            return;
        }
        Game.GetComponent<UI_Ani>().PlayGetMoney_L(anitype, num, big);//获得金钱
    }

    //检查设备提升使用按钮提示
    void CheckBtnDeviceTip()
    {
        // Clears the tips of all three labs, then lights one for each lab that has no build
        // running and has some unbuilt device the player can afford.
        Labs[0].Find("Canvas/lab/btn_device/tip").gameObject.SetActive(false);
        Labs[1].Find("Canvas/lab/btn_device/tip").gameObject.SetActive(false);
        Labs[2].Find("Canvas/lab/btn_device/tip").gameObject.SetActive(false);

        for (int i = 0; i < GameConfig.LabDevice.NameId.Length; i++)
        {
            int labId = GameConfig.LabDevice.Lab[i];
            if (GameData.Player.LabBuildId[labId] < 0 && GameData.Player.LabBuild_Time[i] != "finish" && GameData.Player.Money >= GameConfig.LabDevice.Cost[i])
            {
                Labs[labId].Find("Canvas/lab/btn_device/tip").gameObject.SetActive(true);
            }
        }
    }

    void ChangeScene()
    {
        SceneManager.LoadSceneAsync("menu");
    }

    //进入menu
    public void EnterMenu()
    {
        // Saves, pauses world time and shows the loading screen; the scene load fires after
        // loadingTime.
        GameData.Save();
        WorldTimePause();
        Invoke("ChangeScene", GameDefine.loadingTime);
        ShowLoading();
    }

    void ChangeScene_Game2()
    {
        SceneManager.LoadSceneAsync("game2");
    }

    //进入game 2
    public void EnterGame2()
    {
        // The first entry opens game2's welcome (GameLogic2.CheckFirstEnter), which sets 3.
        if (GameData.Player.AllDone < 2) GameData.Player.AllDone = 2;
        GameData.Save();
        // Follows the same pause-and-load steps as EnterMenu, after the save.
        WorldTimePause();
        Invoke("ChangeScene_Game2", GameDefine.loadingTime);
        ShowLoading();
    }

    //显示加载界面
    void ShowLoading()
    {
        GameUI.Find("loading").gameObject.SetActive(true);
    }

    //隐藏加载界面
    void HideLoading()
    {
        GameUI.Find("loading").gameObject.SetActive(false);
    }

    //通过公司界面进jinshiyanshi
    public void OpenLabByMyCompany()
    {
        // Counts the times the labs are entered through the company marker; ChangeSceneByCamera
        // hides the hint once the count reaches 3.
        OpenLab();
        GameData.Player.IntoLabCount += 1;
    }

    //打开实验室
    public void OpenLab()
    {
        // Closes guide tip 15, then runs the transition; OpenLab_ moves the camera when it ends.
        GuideTip.CloseGuideTip(15);
        ChangeSceneEffect(GameDefine.ChangeSceneTime);
        Invoke("OpenLab_", GameDefine.ChangeSceneTime);
    }

    //打开实验室
    void OpenLab_()
    {
        ChangeSceneByCamera(0);
    }

    //根据scene index，实现打开场景
    void ChangeSceneByCamera(int scene)
    {
        // Moves the camera to the scene's stored x and y, keeping its z, and swaps the button
        // sets. The labs show the world button, locked below the npc threshold; the world shows
        // the rank button and the info panel.
        OpenSceneIndex = scene;
        Camera.main.transform.position = new Vector3(GameDefine.SceneInitPos[scene][0], GameDefine.SceneInitPos[scene][1], Camera.main.transform.position.z);
        if (scene == 0)
        {
            GameUI.Find("function2/btn_backtoworld").gameObject.SetActive(true);
            if (GameData.Npcs.Count > GameDefine.UnlockWorldNeedBotNum)
            {
                GameUI.Find("function2/btn_backtoworld/lock").gameObject.SetActive(false);
            }
            else
            {
                GameUI.Find("function2/btn_backtoworld/lock").gameObject.SetActive(true);
            }

            GameUI.Find("function2/btn_companyrank").gameObject.SetActive(false);
            GameUI.Find("function2/info").gameObject.SetActive(false);
        }else if(scene == 1)
        {
            GameUI.Find("function2/btn_backtoworld").gameObject.SetActive(false);
            GameUI.Find("function2/btn_companyrank").gameObject.SetActive(true);
            GameUI.Find("function2/info").gameObject.SetActive(true);
            if(GameData.Player.IntoLabCount >= 3)
            {
                WorldMap.Find("company_mine/Canvas/info_intolab").gameObject.SetActive(false);
            }else
            {
                WorldMap.Find("company_mine/Canvas/info_intolab").gameObject.SetActive(true);
            }
        }
    }

    //场景切换效果
    public void ChangeSceneEffect(float time)
    {
        // Pauses world time and turns on the wave and blur scripts for time seconds.
        // ChangeSceneEffectOver, invoked after the same delay, turns them off and resumes time.
        WorldTimePause();
        UICamera.gameObject.GetComponent<WaterWaveScript>().enabled = true;//播放水面波动和模糊
        UICamera.gameObject.GetComponent<BlurScript>().enabled = true;
        ShowUICover(time);
        Invoke("ChangeSceneEffectOver", time);
    }

    //切换场景效果结束
    public void ChangeSceneEffectOver()
    {
        WorldTimeContinue();
        UICamera.gameObject.GetComponent<WaterWaveScript>().enabled = false;
        UICamera.gameObject.GetComponent<BlurScript>().enabled = false;
    }




    //检查欢迎界面
    void CheckFirstEnter()
    {
        // The firstenter key in PlayerPrefs makes the welcome window open only once, until
        // PlayerPrefs is cleared.
        if (PlayerPrefs.GetString("firstenter") == "yes")
        {
            return;
        }
        Game.GetComponent<UI_Start>().OpenWindow();
        PlayerPrefs.SetString("firstenter", "yes");
    }

    void RefreshWorldSceneInfo()
    {
        //统计信息
        GameUI.Find("function2/info/buycom/num").GetComponent<Text>().text = GameData.Player.BuyCompanyNum.ToString();
        GameUI.Find("function2/info/consciousness/num").GetComponent<Text>().text = GameData.Player.MaxConsciousness.ToString("f0");
        GameUI.Find("function2/info/monthincome/num").GetComponent<Text>().text = GameData.Player.MonthMoney.ToString();
        GameUI.Find("function2/info/allincome/num").GetComponent<Text>().text = GameData.Player.AllMoney.ToString();
    }

    //打开new game窗口
    public void OpenWindow_NewGame()
    {
        GameUI.Find("ui_newgame").gameObject.SetActive(true);
    }

    //关闭new game窗口
    public void CloseWindow_NewGame()
    {
        GameUI.Find("ui_newgame").gameObject.SetActive(false);
    }

    //点击下载
    public void DownloadNewGame(int game)
    {
        // Opens a fixed web page in the system browser.
        Application.OpenURL("http://newgame.example/homepage");
    }

    public void Test()
    {
        GameUI.Find("function2/btn_newgame").GetComponent<Animator>().SetBool("over", true);
    }

    public void Test2()
    {
        // Marks every tech, course, earn slot and goal as unlocked or done, with no checks or
        // costs.
        for (int i=0;i<GameData.Player.TechUnlock.Count;i++)
        {
            GameData.Player.TechUnlock[i] = 1;
        }
        for (int i = 0; i < GameData.Player.StudyUnlock.Count; i++)
        {
            GameData.Player.StudyUnlock[i] = 1;
        }
        for (int i = 0; i < GameData.Player.EarnUnlock.Count; i++)
        {
            GameData.Player.EarnUnlock[i] = 1;
        }

        for (int i = 0; i < GameData.Player.Goal.Count; i++)
        {
            GameData.Player.Goal[i] = 1;
        }
    }


    public void Test3()
    {
        // Repeats 1000 times. It builds a list of workplace ids and a list of 50 taken ids, and
        // prints a random place when more are taken than there are places. Otherwise it removes
        // the taken ids, sorted and from the end, and prints a free one, or a random one when none
        // is left.
        for (int i = 0; i < 1000; i++)
        {
            List<int> workId = new List<int>();
            for (int j = 0; j < GameDefine.maxWorkPlace; j++)
            {
                workId.Add(j);
            }

            List<int> WorkList = new List<int>();
            for (int j = 0; j < 50; j++)
            {
                WorkList.Add(j);
            }

            if (WorkList.Count > GameDefine.maxWorkPlace)
            {
                print("1  " + UnityEngine.Random.Range(0, GameDefine.maxWorkPlace));
                continue;
            }

            WorkList.Sort();

            for (int j = WorkList.Count - 1; j >= 0; j--)
            {
                workId.RemoveAt(WorkList[j]);
            }

            if (workId.Count == 0)
            {
                print("2  " + UnityEngine.Random.Range(0, GameDefine.maxWorkPlace));
                continue;
            }
            print("3  " + workId[UnityEngine.Random.Range(0, workId.Count)]);
        }

    }

    void CheckShare2()
    {
        CheckShare();
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            
        }
        else
        {
            // On resume the share state is checked again a second later, since the date may have
            // changed while the app was paused.
            Invoke("CheckShare2", 1);
        }
    }

    //生命周期开始

    // Use this for initialization，刚开始时的init
    void Start()
    {
        // Statics are reset first, then the scene Transforms are found by path. Nearly every
        // method here reads them, so they must be set before InitUI and InitScene run.
        InitVariable();

        Game = GameObject.Find("Game").transform;

        GameUI = GameObject.Find("Canvas/UI").transform;
        Lab = GameObject.Find("Scene/Lab").transform;
        Labs = new Transform[3];
        WorldMap = GameObject.Find("World/map").transform;
        // Each lab child goes into the slot given by its own OptionData.ID; the background child
        // named back is skipped.
        foreach (Transform i in Lab)
        {
            if (i.name == "back")
                continue;
            int labId = i.GetComponent<OptionData>().ID;
            Labs[labId] = i;
        }
        Npc = GameObject.Find("Scene/Npc").transform;

        // The loading screen covers the first second, while InitUI and InitScene run after half a
        // second, once the references above are set.
        ShowLoading();
        Invoke("HideLoading", 1f);

        Invoke("InitUI", 0.5f);
        Invoke("InitScene", 0.5f);

        MusicInit();

        WorldTimeContinue();

    }



    // Update is called once per frame
    void Update()
    {
        // World time only moves while TimeGo is true.
        if (TimeGo)
        {
            timekeeping += Time.deltaTime;
            if (timekeeping >= GameDefine.perWorldTime)
            {
                // The timer is reset to 0 rather than reduced by the period, so leftover time is
                // dropped: with a period of 1 and frames of 0.6 seconds, a tick fires at 1.2 and
                // counting starts again from 0.
                timekeeping = 0;

                // The world clock moves before Studying, so every check in the tick sees the new
                // date.
                GameData.WorldTimeGo();

                Studying();
            }
        }
    }
}
