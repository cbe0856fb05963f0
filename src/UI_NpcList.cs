/*
 * Runs the NPC list window, filtered by the state index in listIndex. ShowNewUI sets the title,
 * then clones one row per NPC returned by GetNpcByState or shows that index's empty tip. HideOldUI
 * hides the tip and destroys every row whose ID is not -99, and it must run before listIndex
 * changes. UpdateList fills in each row's state or income text and its talent levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_NpcList : MonoBehaviour
{
	public void OpenWindow()
	{
		this.LoadData();
		this.thisUI.gameObject.SetActive(true);
	}

	public void OpenWindow2(int index)
	{
		// Sets the filter before loading, so the window opens on the requested state.
		this.listIndex = index;
		this.LoadData();
		this.thisUI.gameObject.SetActive(true);
	}

	public void CloseWindow()
	{
		this.thisUI.gameObject.SetActive(false);
		this.DealWithData();
	}

	public void LoadData()
	{
		this.ShowNewUI();
	}

	public void DealWithData()
	{
		this.HideOldUI();
	}

	/// <summary>
	/// HideOldUI runs first because it hides the tip belonging to the current index. The index then
	/// wraps: with four state names, left from 0 goes to 3 and right from 3 goes to 0.
	/// </summary>
	public void ChangeSelectType(bool left)
	{
		this.HideOldUI();
		if (left)
		{
			if (this.listIndex <= 0)
			{
				this.listIndex = GameDefine.NpcStateNameId.Length - 1;
			}
			else
			{
				this.listIndex--;
			}
		}
		else if (this.listIndex >= GameDefine.NpcStateNameId.Length - 1)
		{
			this.listIndex = 0;
		}
		else
		{
			this.listIndex++;
		}
		this.ShowNewUI();
	}

	private void HideOldUI()
	{
		this.tipList[this.listIndex].gameObject.SetActive(false);
		foreach (Transform child in this.list)
		{
			int id = child.GetComponent<OptionData>().ID;
			if (id != -99)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
	}

	private void ShowNewUI()
	{
		this.thisUI.Find("window/selecttype/img_back/name").GetComponent<Text>().text = LanguageBase.GetString(GameDefine.NpcStateNameId[this.listIndex]);
		// listIndex serves both as the state filter and as the index into tipList.
		List<int> npcByState = GameData.GetNpcByState(this.listIndex);
		if (npcByState.Count == 0)
		{
			this.tipList[this.listIndex].gameObject.SetActive(true);
		}
		else
		{
			this.tipList[this.listIndex].gameObject.SetActive(false);
			foreach (int npcId in npcByState)
			{
				Transform child = UnityEngine.Object.Instantiate<Transform>(this.list.Find("child"));
				child.SetParent(this.list, false);
				child.GetComponent<OptionData>().ID = npcId;
				child.Find("name").GetComponent<Text>().text = GameData.Npc.Name[npcId];
				Texture2D texture2D = (Texture2D)Resources.Load(GameConfig.Npc.iconPath[GameData.Npc.PrefabId[npcId]]);
				Sprite sprite = Sprite.Create(texture2D, new Rect(new Vector2(0f, 0f), new Vector2(texture2D.width, texture2D.height)), new Vector2(0.5f, 0.5f));
				child.Find("iconback/icon").GetComponent<Image>().sprite = sprite;
				child.gameObject.SetActive(true);
			}
		}
		this.UpdateList();
		this.UpdateUI();
	}

	public void UpdateList()
	{
		foreach (Transform child in this.list)
		{
			int id = child.GetComponent<OptionData>().ID;
			if (id != -99)
			{
				string stateText = GameData.GetStateName(GameData.Npc.State[id]);
				// States 2 and 3 show income text in place of the state name.
				if (GameData.Npc.State[id] == 2 || GameData.Npc.State[id] == 3)
				{
					stateText = string.Format(LanguageBase.GetString(470), GameData.GetNpcIncome(id));
				}
				child.Find("state").GetComponent<Text>().text = stateText;
				foreach (Transform talentIcon in child.Find("grid2"))
				{
					// Talent icons are identified by ID2, and negative values are skipped.
					int talentId = talentIcon.GetComponent<OptionData>().ID2;
					if (talentId >= 0)
					{
						talentIcon.Find("lv").GetComponent<Text>().text = GameData.GetTalentLv(GameData.Npc.Talent[talentId][id]);
					}
				}
			}
		}
	}

	public void UpdateUI()
	{
	}

	public void GotoOtherUI(int uitype)
	{
		// 0 opens the UI_Npc window on the scene object named "Game". Any other value closes this
		// list.
		if (uitype == 0)
		{
			GameObject.Find("Game").GetComponent<UI_Npc>().OpenWindow();
		}
		else
		{
			this.CloseWindow();
		}
	}

	private void Start()
	{
		this.list = this.thisUI.Find("window/list/scroll/grid");
		// tipList holds four entries in listIndex order, so listIndex must stay between 0 and 3.
		this.tipList = new Transform[]
		{
			this.thisUI.Find("window/tip/tip0"),
			this.thisUI.Find("window/tip/tip1"),
			this.thisUI.Find("window/tip/tip2"),
			this.thisUI.Find("window/tip/tip3")
		};
	}

	private void Update()
	{
		if (!this.thisUI.gameObject.activeSelf)
		{
			return;
		}
		this.timekeeping += Time.deltaTime;
		if (this.timekeeping >= GameDefine.perWorldTime)
		{
			this.timekeeping = 0f;
			this.UpdateUI();
		}
	}

	public Transform thisUI;

	private Transform list;

	private Transform[] tipList;

	private Transform detail;

	public int listIndex;

	private float timekeeping;
}
