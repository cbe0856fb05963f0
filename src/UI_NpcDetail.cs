/*
 * Runs the detail window for one NPC. Opening it stores the NPC id, fills in the name, stats and
 * portrait, and clones one row per learned talent from the "child" template under the talent grid.
 * UpdateDetail then picks which buttons and texts to show from the NPC's error state and work
 * state. While the window is visible, Update refreshes it once per perWorldTime seconds and moves
 * the repair slider while GameLogic.RepairNpc_Time is non-empty. A repair charges money and calls
 * DealNpcError after RepairNpcTime seconds to clear the error. A talent upgrade charges gems and
 * records a start time, which the row slider measures against UpgradeWorkTime.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_NpcDetail : MonoBehaviour
{
	public void OpenWindow(GameObject npcobj)
	{
		int id = npcobj.GetComponent<OptionData>().ID;
		// CheckSameNpc has to run before curNpcId is overwritten, because it compares the new id
		// with the previous one to decide whether the cached error text is reset.
		this.CheckSameNpc(id);
		this.curNpcId = id;
		this.LoadData();
		this.thisUI.gameObject.SetActive(true);
	}

	public void OpenWindow2(int npcId)
	{
		// Clears existing talent rows first, so a second open does not add a second set of rows.
		this.DealWithData();
		this.CheckSameNpc(npcId);
		this.curNpcId = npcId;
		this.LoadData();
		this.thisUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// Resets curError only when the NPC changes. Reopening the same NPC keeps the error message
	/// that was randomly chosen for it.
	/// </summary>
	private void CheckSameNpc(int npcId)
	{
		if (this.curNpcId != npcId)
		{
			this.curError = -1;
		}
	}

	public void CloseWindow()
	{
		this.thisUI.gameObject.SetActive(false);
		// CloseWindow does not reset curNpcId, so methods called after closing (such as the
		// delayed OpenEarnUI) still read the last NPC.
		this.DealWithData();
	}

	public void LoadData()
	{
		this.thisUI.Find("window/img_infoback/name").GetComponent<Text>().text = GameData.Npc.Name[this.curNpcId];
		// Ability is shown with three decimals and consciousness with none.
		this.thisUI.Find("window/img_infoback/ability/num").GetComponent<Text>().text = GameData.Npc.Ability[this.curNpcId].ToString("f3");
		this.thisUI.Find("window/img_infoback/consciousness/num").GetComponent<Text>().text = GameData.Npc.Consciousness[this.curNpcId].ToString("f0");
		Texture2D modelTexture = (Texture2D)Resources.Load(GameConfig.Npc.modelPath[GameData.Npc.PrefabId[this.curNpcId]]);
		// Builds a sprite that covers the whole loaded texture, with a centred pivot. The same
		// pattern is used for talent icons.
		Sprite modelSprite = Sprite.Create(modelTexture, new Rect(new Vector2(0f, 0f), new Vector2(modelTexture.width, modelTexture.height)), new Vector2(0.5f, 0.5f));
		this.thisUI.Find("window/img_infoback/model").GetComponent<Image>().sprite = modelSprite;
		// Talent is indexed first by talent and then by NPC. Only talents with a level above 0 get
		// a row.
		for (int i = 0; i < GameData.Npc.Talent.Count; i++)
		{
			int talentLv = GameData.Npc.Talent[i][this.curNpcId];
			if (talentLv > 0)
			{
				Transform row = UnityEngine.Object.Instantiate<Transform>(this.TalentList.Find("child"));
				row.SetParent(this.TalentList, false);
				// The row keeps its talent index in OptionData.ID, which UpdateDetail and
				// UpgradeWork read back.
				row.GetComponent<OptionData>().ID = i;
				Texture2D iconTexture = (Texture2D)Resources.Load(GameConfig.Work.iconPath[i]);
				Sprite iconSprite = Sprite.Create(iconTexture, new Rect(new Vector2(0f, 0f), new Vector2(iconTexture.width, iconTexture.height)), new Vector2(0.5f, 0.5f));
				row.Find("icon").GetComponent<Image>().sprite = iconSprite;
				row.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Work.TalentNameId[i]);
				row.gameObject.SetActive(true);
			}
		}
		this.UpdateDetail();
	}

	/// <summary>
	/// Removes every grid child whose OptionData.ID is not -99. Unity's Destroy takes effect at the
	/// end of the frame, so these rows are still enumerable for the rest of the current frame.
	/// </summary>
	public void DealWithData()
	{
		foreach (Transform row in this.TalentList)
		{
			int id = row.GetComponent<OptionData>().ID;
			if (id != -99)
			{
				UnityEngine.Object.Destroy(row.gameObject);
			}
		}
	}

	public void OpenWindow_Outside(GameObject npcobj)
	{
		int npcId = npcobj.GetComponent<OptionData>().ID;
		this.OpenWindow2(npcId);
		if (GameData.Npc.ErrorState[npcId] == 2)
		{
			this.RepairNpc();
		}
	}

	public void UpdateDetail()
	{
		this.thisUI.Find("window/img_infoback/name").GetComponent<Text>().text = GameData.Npc.Name[this.curNpcId];
		this.thisUI.Find("window/img_infoback/state").GetComponent<Text>().text = this.GetNpcStateInfo();
		this.thisUI.Find("window/info").GetComponent<Text>().text = this.GetNpcInfo();
		// The study button starts hidden, and only the state-0 branch turns it back on.
		this.thisUI.Find("window/btn_study").gameObject.SetActive(false);
		// An error takes precedence over every work state.
		if (GameData.Npc.ErrorState[this.curNpcId] > 0)
		{
			// A non-empty RepairNpc_Time means a repair is running, so the repair button and the
			// error text stay hidden until DealNpcError clears it.
			if (GameLogic.RepairNpc_Time != string.Empty)
			{
				this.thisUI.Find("window/btn_dealerror").gameObject.SetActive(false);
				this.thisUI.Find("window/info").gameObject.SetActive(false);
			}
			else
			{
				this.thisUI.Find("window/btn_dealerror").gameObject.SetActive(true);
				this.thisUI.Find("window/info").gameObject.SetActive(true);
			}
			this.thisUI.Find("window/btns").gameObject.SetActive(false);
			this.thisUI.Find("window/btn_rebuild").gameObject.SetActive(false);
			// The cost table is indexed by ErrorState minus 1, so ErrorState 1 reads element 0 and
			// ErrorState 2 reads element 1.
			this.thisUI.Find("window/btn_dealerror/cost").GetComponent<Text>().text = GameDefine.DealNpcErrorCost[GameData.Npc.ErrorState[this.curNpcId] - 1].ToString();
			this.thisUI.Find("window/info").GetComponent<Text>().text = this.GetNpcErrorInfo();
			GameLogic.ColorCost(GameDefine.DealNpcErrorCost[GameData.Npc.ErrorState[this.curNpcId] - 1], -1L, 0, this.thisUI.Find("window/btn_dealerror/cost").gameObject);
		}
		else if (GameData.Npc.State[this.curNpcId] == 1)
		{
			// State 1 shows the "btns" group only.
			this.thisUI.Find("window/btn_dealerror").gameObject.SetActive(false);
			this.thisUI.Find("window/btns").gameObject.SetActive(true);
			this.thisUI.Find("window/info").gameObject.SetActive(false);
			this.thisUI.Find("window/btn_rebuild").gameObject.SetActive(false);
		}
		else if (GameData.Npc.State[this.curNpcId] == 0)
		{
			// State 0 shows only the study button.
			this.thisUI.Find("window/btn_dealerror").gameObject.SetActive(false);
			this.thisUI.Find("window/btns").gameObject.SetActive(false);
			this.thisUI.Find("window/info").gameObject.SetActive(false);
			this.thisUI.Find("window/btn_rebuild").gameObject.SetActive(false);
			this.thisUI.Find("window/btn_study").gameObject.SetActive(true);
		}
		else
		{
			// Any other state (GetNpcInfo has text for 2 and 3) shows the info text and the
			// rebuild button.
			this.thisUI.Find("window/btn_dealerror").gameObject.SetActive(false);
			this.thisUI.Find("window/btns").gameObject.SetActive(false);
			this.thisUI.Find("window/info").gameObject.SetActive(true);
			this.thisUI.Find("window/btn_rebuild").gameObject.SetActive(true);
			this.thisUI.Find("window/info").GetComponent<Text>().text = this.GetNpcInfo();
		}
		foreach (Transform row in this.TalentList)
		{
			int id = row.GetComponent<OptionData>().ID;
			if (id != -99)
			{
				int talentLv = GameData.Npc.Talent[id][this.curNpcId];
				// Shows "[exp/needed]", where "needed" is UpgradeNeedExp at the current level. For
				// example, level 2 with 40 exp shows "[40/" followed by UpgradeNeedExp[2] and "]".
				row.Find("exp").GetComponent<Text>().text = string.Format("[{0}/{1}]", GameData.Npc.TalentExp[id][this.curNpcId].ToString(), GameConfig.Work.UpgradeNeedExp[talentLv].ToString());
				row.Find("btn_upgrade").gameObject.SetActive(false);
				// Only the talent recorded in UpgradeWorkId shows a slider. Its upgrade button
				// stays hidden.
				if (GameData.Npc.UpgradeWorkId[this.curNpcId] == id)
				{
					row.Find("Slider").gameObject.SetActive(true);
					// The slider value is GetRealTimeLong of the stored start time divided by
					// UpgradeWorkTime, capped at 1.
					float progress = Mathf.Min(1f, GameLogic.GetRealTimeLong(GameData.Npc.UpgradeWork_Time[this.curNpcId]) / GameDefine.UpgradeWorkTime);
					row.Find("Slider").GetComponent<Slider>().value = progress;
				}
				else
				{
					// At the last index of UpgradeNeedExp the talent is at top level, so the exp
					// text is hidden and no upgrade button is shown.
					if (GameData.Npc.Talent[id][this.curNpcId] == GameConfig.Work.UpgradeNeedExp.Length - 1)
					{
						row.Find("exp").gameObject.SetActive(false);
					}
					else if (talentLv >= GameDefine.MaxStudyLevel)
					{
						// Below the top level, the upgrade button appears only once the level
						// reaches MaxStudyLevel. Its gem cost comes from UpgradeCost at the
						// current level.
						row.Find("btn_upgrade").gameObject.SetActive(true);
						int upgradeCost = GameConfig.Work.UpgradeCost[talentLv];
						row.Find("btn_upgrade/cost/num").GetComponent<Text>().text = upgradeCost.ToString();
						GameLogic.ColorCost(upgradeCost, -1L, 1, row.Find("btn_upgrade/cost/num").gameObject);
					}
					else
					{
						row.Find("btn_upgrade").gameObject.SetActive(false);
					}
					row.Find("Slider").gameObject.SetActive(false);
				}
				row.Find("lv").GetComponent<Text>().text = GameData.GetTalentLv(talentLv);
			}
		}
	}

	private string GetNpcStateInfo()
	{
		// States 2 and 3 share text 424. Any state outside 0–3 yields an empty string.
		int state = GameData.Npc.State[this.curNpcId];
		string stateInfo = string.Empty;
		if (state == 0)
		{
			stateInfo = LanguageBase.GetString(422);
		}
		else if (state == 1)
		{
			stateInfo = LanguageBase.GetString(423);
		}
		else if (state == 2)
		{
			stateInfo = LanguageBase.GetString(424);
		}
		else if (state == 3)
		{
			stateInfo = LanguageBase.GetString(424);
		}
		// An active error replaces the state text whatever the state is.
		if (GameData.Npc.ErrorState[this.curNpcId] > 0)
		{
			stateInfo = LanguageBase.GetString(425);
		}
		return stateInfo;
	}

	/// <summary>
	/// Only states 2 and 3 produce text: 2 shows the work name and income, 3 shows the company,
	/// post and salary. All other states return an empty string.
	/// </summary>
	private string GetNpcInfo()
	{
		int state = GameData.Npc.State[this.curNpcId];
		string info = string.Empty;
		if (state == 2)
		{
			string workName = LanguageBase.GetString(GameConfig.Work.TypeNameId[GameData.Npc.WorkId[this.curNpcId]]);
			int npcIncome = GameData.GetNpcIncome(this.curNpcId);
			info = string.Format(LanguageBase.GetString(426), workName, npcIncome);
		}
		else if (state == 3)
		{
			string companyName = GameData.GetCompanyName(GameData.Npc.CompanyId[this.curNpcId]);
			string postName = LanguageBase.GetString(GameData.Npc.CompanyPostId[this.curNpcId]);
			int salary = GameData.Npc.CompanySalary[this.curNpcId];
			info = string.Format(LanguageBase.GetString(427), companyName, postName, salary);
		}
		return info;
	}

	/// <summary>
	/// Picks a message lazily. Integer Random.Range excludes its upper bound, so the index is 0 to
	/// errorInfo.Length-1. The choice is cached in curError so that periodic refreshes keep showing
	/// the same text.
	/// </summary>
	private string GetNpcErrorInfo()
	{
		int errorIndex = this.curError;
		if (this.curError == -1)
		{
			errorIndex = UnityEngine.Random.Range(0, this.errorInfo.Length);
			this.curError = errorIndex;
		}
		return this.errorInfo[errorIndex];
	}

	public void UpgradeWork(GameObject child)
	{
		int id = child.GetComponent<OptionData>().ID;
		// An NPC can upgrade only one talent at a time. Any value above -1 in UpgradeWorkId blocks
		// a new upgrade.
		if (GameData.Npc.UpgradeWorkId[this.curNpcId] > -1)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(431));
			return;
		}
		// The gem check runs before the top-level check and reads UpgradeCost at the current
		// level.
		if (GameConfig.Work.UpgradeCost[GameData.Npc.Talent[id][this.curNpcId]] > GameData.Player.Gem)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(295));
			return;
		}
		if (GameData.Npc.Talent[id][this.curNpcId] >= GameConfig.Work.UpgradeNeedExp.Length - 1)
		{
			return;
		}
		// Gems are deducted and the upgrade is recorded. The timestamp format must match what
		// GetRealTimeLong reads back for the slider.
		GameData.SetGem(-GameConfig.Work.UpgradeCost[GameData.Npc.Talent[id][this.curNpcId]]);
		GameData.Npc.UpgradeWorkId[this.curNpcId] = id;
		GameData.Npc.UpgradeWork_Time[this.curNpcId] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		this.UpdateDetail();
	}

	public void OpenChangeName()
	{
		this.thisUI.Find("window/changename").gameObject.SetActive(true);
		this.thisUI.Find("window/changename/img_back/InputField").GetComponent<InputField>().text = string.Empty;
	}

	public void CloseChangeName()
	{
		this.thisUI.Find("window/changename").gameObject.SetActive(false);
	}

	public void ChangeName(Text name)
	{
		// -1 means no NPC has been opened yet.
		if (this.curNpcId == -1)
		{
			return;
		}
		if (name.text == string.Empty)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(332));
			return;
		}
		GameLogic.ChangeNpcName(this.curNpcId, name.text);
		this.thisUI.Find("window/img_infoback/name").GetComponent<Text>().text = GameData.Npc.Name[this.curNpcId];
		Transform grid = null;
		// Updates the visible list row so it shows the new name. The NPC list is checked before
		// the outside list, and if neither is active, no row is touched.
		if (this.thisUI.parent.Find("ui_npclist").gameObject.activeSelf)
		{
			grid = this.thisUI.parent.Find("ui_npclist/window/list/scroll/grid");
		}
		else if (this.thisUI.parent.Find("ui_outside").gameObject.activeSelf)
		{
			grid = this.thisUI.parent.Find("ui_outside/window/list/scroll/grid");
		}
		if (grid != null)
		{
			foreach (Transform row in grid)
			{
				if (row.GetComponent<OptionData>().ID == this.curNpcId)
				{
					row.Find("name").GetComponent<Text>().text = GameData.Npc.Name[this.curNpcId];
				}
			}
		}
		this.CloseChangeName();
	}

	public void GotoEarn()
	{
		if (GameLogic.OpenSceneIndex == 1)
		{
			this.Game.GetComponent<GameLogic>().OpenLab();
			// Invoke calls the method by its string name, so renaming OpenEarnUI would silently
			// stop the delayed call. The delay gives OpenLab ChangeSceneTime seconds before the
			// earn window opens.
			base.Invoke("OpenEarnUI", GameDefine.ChangeSceneTime);
		}
		else
		{
			this.OpenEarnUI();
		}
		this.OverOpen();
	}

	private void OpenEarnUI()
	{
		// Closes the earn window first if it is already open, so OpenWindow2 starts from an empty
		// state.
		if (this.Game.GetComponent<UI_Earn>().thisUI.gameObject.activeSelf)
		{
			this.Game.GetComponent<UI_Earn>().CloseWindow();
		}
		this.Game.GetComponent<UI_Earn>().OpenWindow2(this.curNpcId);
	}

	public void GotoStudy()
	{
		if (GameLogic.OpenSceneIndex == 1)
		{
			this.Game.GetComponent<GameLogic>().OpenLab();
			base.Invoke("OpenStudyUI", GameDefine.ChangeSceneTime);
		}
		else
		{
			this.OpenStudyUI();
		}
		this.OverOpen();
	}

	private void OpenStudyUI()
	{
		if (this.Game.GetComponent<UI_Study>().thisUI.gameObject.activeSelf)
		{
			this.Game.GetComponent<UI_Study>().CloseWindow();
		}
		// Passes the NPC's Lab entry, not the NPC id, to the study window.
		this.Game.GetComponent<UI_Study>().OpenWindow2(GameData.Npc.Lab[this.curNpcId]);
	}

	/// <summary>
	/// Closes this window and also the NPC list if it is showing.
	/// </summary>
	private void OverOpen()
	{
		this.CloseWindow();
		if (this.Game.GetComponent<UI_NpcList>().thisUI.gameObject.activeSelf)
		{
			this.Game.GetComponent<UI_NpcList>().CloseWindow();
		}
	}

	public void OpenRebuild()
	{
		// Pauses world time while the prompt is open. CloseRebuild resumes it, so the two calls
		// must stay paired.
		GameLogic.WorldTimePause();
		this.thisUI.Find("window/rebuildtip").gameObject.SetActive(true);
		this.thisUI.Find("window/rebuildtip/tip/img_back/img_txtback/txt_tip").GetComponent<Text>().text = LanguageBase.GetString(432);
	}

	public void CloseRebuild()
	{
		GameLogic.WorldTimeContinue();
		this.thisUI.Find("window/rebuildtip").gameObject.SetActive(false);
	}

	public void ConfirmRebuild()
	{
		GameLogic.SetNpcRebuilding(this.curNpcId);
		GameLogic.SystemMsg(string.Format(LanguageBase.GetString(433), GameData.Npc.Name[this.curNpcId]));
		// Closes the detail window through the Game object's UI_NpcDetail component if it is
		// visible, then resumes time through CloseRebuild.
		if (this.Game.GetComponent<UI_NpcDetail>().thisUI.gameObject.activeSelf)
		{
			this.Game.GetComponent<UI_NpcDetail>().CloseWindow();
		}
		this.CloseRebuild();
	}

	public void OpenTipUI(int tipType)
	{
		if (tipType == 0)
		{
			GameLogic.SystemTip(LanguageBase.GetString(434));
		}
		else
		{
			GameLogic.SystemTip(LanguageBase.GetString(435));
		}
	}

	/// <summary>
	/// Requires ErrorState to be at least 1, since the cost index is ErrorState minus 1. Setting
	/// RepairNpc_Time hides the repair controls in UpdateDetail and drives the slider in Update.
	/// DealNpcError runs after the same RepairNpcTime delay that the UI cover uses.
	/// </summary>
	public void RepairNpc()
	{
		if (GameDefine.DealNpcErrorCost[GameData.Npc.ErrorState[this.curNpcId] - 1] > GameData.Player.Money)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(294));
			return;
		}
		GameData.SetMoney(-GameDefine.DealNpcErrorCost[GameData.Npc.ErrorState[this.curNpcId] - 1]);
		GameLogic.RepairNpc_Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		this.Game.GetComponent<GameLogic>().ShowUICover(GameDefine.RepairNpcTime);
		base.Invoke("DealNpcError", GameDefine.RepairNpcTime);
		this.thisUI.Find("window/Slider").gameObject.SetActive(true);
		this.thisUI.Find("window/btn_dealerror").gameObject.SetActive(false);
		this.thisUI.Find("window/info").gameObject.SetActive(false);
	}

	private void DealNpcError()
	{
		// The old state is saved before it is cleared, because later steps depend on it.
		int oldErrorState = GameData.Npc.ErrorState[this.curNpcId];
		GameLogic.RepairNpc_Time = string.Empty;
		this.thisUI.Find("window/Slider").gameObject.SetActive(false);
		string msg = LanguageBase.GetString(436);
		// Rolls an integer from 0 up to but excluding DealNpcErrorEffectProb[0], then compares it
		// with the entry at ErrorState (not ErrorState minus 1). For example, with values 100 and
		// 70, rolls 71–99 apply the effect, which is 29 out of 100.
		if (UnityEngine.Random.Range(0, GameDefine.DealNpcErrorEffectProb[0]) > GameDefine.DealNpcErrorEffectProb[GameData.Npc.ErrorState[this.curNpcId]])
		{
			for (int i = 0; i < GameData.Npc.Talent.Count; i++)
			{
				if (GameData.Npc.Talent[i][this.curNpcId] > 0)
				{
					// Calls SetNpcTalentExp with the effect amount for each talent above level 0.
					GameLogic.SetNpcTalentExp(this.curNpcId, i, GameDefine.DealNpcErrorEffect[GameData.Npc.ErrorState[this.curNpcId] - 1]);
				}
			}
			msg += string.Format(LanguageBase.GetString(437), GameDefine.DealNpcErrorEffect[GameData.Npc.ErrorState[this.curNpcId] - 1]);
			GameLogic.SystemMsg_Big(msg);
		}
		else
		{
			GameLogic.SystemMsg(msg);
		}
		// Clears the error, then sends the NPC back to work if it has a WorkId.
		GameData.Npc.ErrorState[this.curNpcId] = 0;
		if (GameData.Npc.WorkId[this.curNpcId] > -1)
		{
			GameLogic.NpcGotoWork(this.curNpcId);
		}
		// Finds the scene NPC with a matching id and resets its error animation to idle.
		foreach (Transform npc in GameLogic.Npc)
		{
			if (npc.GetComponent<OptionData>().ID == this.curNpcId)
			{
				npc.GetComponent<RoleAni>().STATE_ERROR = 0;
				npc.GetComponent<RoleAni>().GotoIdle();
				break;
			}
		}
		// A state-2 repair closes this window and refreshes the outside window if it is visible.
		if (oldErrorState == 2)
		{
			this.CloseWindow();
			if (this.Game.GetComponent<UI_Outside>().thisUI.gameObject.activeSelf)
			{
				this.Game.GetComponent<UI_Outside>().UpdateNeedRepairNum();
				this.Game.GetComponent<UI_Outside>().UpdateUI();
			}
		}
		this.UpdateDetail();
	}

	private void UpdateRepairProgress()
	{
		// Computed the same way as the upgrade slider, using the repair start time and
		// RepairNpcTime.
		float progress = Mathf.Min(1f, GameLogic.GetRealTimeLong(GameLogic.RepairNpc_Time) / GameDefine.RepairNpcTime);
		this.thisUI.Find("window/Slider").GetComponent<Slider>().value = progress;
	}

	public void LettoStudy()
	{
		// A student already in lab slot 0, or auto-study being on, blocks the move and shows a
		// message.
		if (GameData.Lab.NpcId[0] > -1)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(438));
			return;
		}
		if (GameData.Player.AutoStudyNpc == 1)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(439));
			return;
		}
		this.Game.GetComponent<GameLogic>().NpcMovetoLab(this.curNpcId, 0, -1);
	}

	private void Start()
	{
		// TalentList is null until Start runs, so LoadData and DealWithData rely on Start having
		// run first.
		this.TalentList = this.thisUI.Find("window/list/scroll/grid");
	}

	private void Update()
	{
		if (!this.thisUI.gameObject.activeSelf)
		{
			return;
		}
		if (GameLogic.RepairNpc_Time != string.Empty)
		{
			this.UpdateRepairProgress();
		}
		// Accumulates frame time and refreshes once per perWorldTime seconds, then resets the
		// timer to 0.
		this.timekeeping += Time.deltaTime;
		if (this.timekeeping >= GameDefine.perWorldTime)
		{
			this.timekeeping = 0f;
			this.UpdateDetail();
		}
	}

	public Transform thisUI;

	/// <summary>
	/// The object that holds the other UI components and GameLogic this window calls.
	/// </summary>
	public Transform Game;

	private Transform TalentList;

	/// <summary>
	/// -1 means no NPC has been selected.
	/// </summary>
	public int curNpcId = -1;

	/// <summary>
	/// -1 means no error message has been chosen yet for the current NPC.
	/// </summary>
	private int curError = -1;

	/// <summary>
	/// There are three candidate error texts, and GetNpcErrorInfo picks one at random.
	/// </summary>
	private string[] errorInfo = new string[]
	{
		LanguageBase.GetString(428),
		LanguageBase.GetString(429),
		LanguageBase.GetString(430)
	};

	private float timekeeping;
}
