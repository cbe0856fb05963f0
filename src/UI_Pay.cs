/*
 * Fills the shop panel and handles gem-to-money exchange. LoadData fills each prepared row of the
 * grid with its icon, info, discount, price or bought state, and limit marker, then calls
 * UpdateUI. UpdateUI refreshes the price and limit parts and resets the exchange slider, whose
 * range is 0 to the current gems. Start must cache the list and exchange transforms before
 * OpenWindow is called. Exchange reads the slider, moves the gems into money at the current rate,
 * and refreshes everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Pay : MonoBehaviour {

	public Transform thisUI;
	
	private Transform list;
	private Transform exchange;

	//--------------------------------------------------------------------------------------
	public void OpenWindow ()
	{
		LoadData();
		thisUI.gameObject.SetActive(true);
	}

	public void CloseWindow ()
	{
		thisUI.gameObject.SetActive(false);
	}
	//--------------------------------------------------------------------------------------

	public void LoadData()
	{
		// Rows with ID -99 are skipped. Every other row's ID indexes the GameConfig.Pay arrays.
		foreach(Transform child in list) {
			int num=child.GetComponent<OptionData>().ID;
			if(num!=-99)
			{
				
				Texture2D texture = (Texture2D)Resources.Load(GameConfig.Pay.iconPath[num]);
				Sprite sprite = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
				child.Find("icon").GetComponent<Image>().sprite=sprite;

				child.Find("info").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Pay.InfoId[num]);
				
				// A DiscountId of 0 or below hides the discount label. The limit marker checks
				// above -1, so an ID of 0 hides the discount but still shows the limit.
				if(GameConfig.Pay.DiscountId[num]>0)
				{
					child.Find("discount/num").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Pay.DiscountId[num]);
				}
				else
				{
					child.Find("discount").gameObject.SetActive(false);
				}
				
				if(!IsBought(num))
				{
					child.Find("cost").gameObject.SetActive(true);
					child.Find("bought").gameObject.SetActive(false);
					child.Find("cost/num").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Pay.CostId[num]);
				}
				else
				{
					child.Find("cost").gameObject.SetActive(false);
					child.Find("bought").gameObject.SetActive(true);
				}
				
				if(GameConfig.Pay.DiscountId[num]>-1)
				{
					child.Find("limit").gameObject.SetActive(true);
				}
				else
				{
					child.Find("limit").gameObject.SetActive(false);
				}
			}
		}
		
		UpdateUI();
	}
	public void DealWithData()
	{
		foreach(Transform child in list) {
			int num=child.GetComponent<OptionData>().ID;
			if(num!=-99)
			{
				Destroy(child.gameObject);
			}
		}
	}

	private bool IsBought(int payId)
	{
		// An item counts as bought when PlayerPrefs holds "buy" under its IAP id.
		if(PlayerPrefs.GetString(GameConfig.Pay.IAPID[payId])=="buy")
		{
			return true;
		}
		return false;
	}

	public void UpdateUI()
	{
		foreach(Transform child in list) {
			int num=child.GetComponent<OptionData>().ID;
			if(num!=-99)
			{
				if(!IsBought(num))
				{
					child.Find("cost").gameObject.SetActive(true);
					child.Find("bought").gameObject.SetActive(false);
					child.Find("cost/num").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Pay.CostId[num]);
				}
				else
				{
					child.Find("cost").gameObject.SetActive(false);
					child.Find("bought").gameObject.SetActive(true);
				}
				
				if(GameConfig.Pay.DiscountId[num]>-1)
				{
					child.Find("limit").gameObject.SetActive(true);
				}
				else
				{
					child.Find("limit").gameObject.SetActive(false);
				}
			}
		}
		
		UpdateMoney();
		InitExchange();
		// Resetting the slider to 0 and previewing 0 hides the change labels until the slider is
		// moved.
		UpdateExchange(0);
	}
	//--------------------------------------------------------------------------------------
	public void OpenExchangeUI()
	{
		exchange.gameObject.SetActive(true);
	}
	public void CloseExchangeUI()
	{
		exchange.gameObject.SetActive(false);
	}
	//--------------------------------------------------------------------------------------
	
	private void InitExchange()
	{
		exchange.Find("img_back/Slider").GetComponent<Slider>().value=0;
		exchange.Find("img_back/Slider").GetComponent<Slider>().minValue=0;
		// The slider maximum is the current gem count, so the slider can't ask for more gems than
		// the player holds.
		exchange.Find("img_back/Slider").GetComponent<Slider>().maxValue=GameData.Player.Gem;
		
		exchange.Find("img_back/scaletip").GetComponent<Text>().text=string.Format(LanguageBase.GetString(447), (int)(GameData.GetMoneyScale()*GameDefine.StartGemExchangeMoney));
	}

	private void UpdateMoney()
	{
		exchange.Find("img_back/gem/num").GetComponent<Text>().text=GameData.Player.Gem.ToString();
		exchange.Find("img_back/money/num").GetComponent<Text>().text=GameData.Player.Money.ToString();
	}
	private void UpdateExchange(int gem)
	{
		if(gem==0)
		{
			exchange.Find("img_back/gem/change").gameObject.SetActive(false);
			exchange.Find("img_back/gem/-").gameObject.SetActive(false);
			exchange.Find("img_back/money/change").gameObject.SetActive(false);
			exchange.Find("img_back/money/+").gameObject.SetActive(false);
			
		}
		else
		{
			exchange.Find("img_back/gem/change").gameObject.SetActive(true);
			exchange.Find("img_back/gem/-").gameObject.SetActive(true);
			exchange.Find("img_back/money/change").gameObject.SetActive(true);
			exchange.Find("img_back/money/+").gameObject.SetActive(true);
			
			exchange.Find("img_back/gem/change").GetComponent<Text>().text=gem.ToString();
			// The product is done in long so that large gem amounts can't overflow int. Example:
			// 50000 gems at 100000 per gem gives 5,000,000,000.
			exchange.Find("img_back/money/change").GetComponent<Text>().text=(((long)gem)*((long)GetPerMoney())).ToString();
		}
	}
	
	public void OnExchange()
	{
		// The slider value is truncated to a whole number of gems.
		int gem=(int)exchange.Find("img_back/Slider").GetComponent<Slider>().value;
		UpdateExchange(gem);
	}
	public void Exchange()
	{
		int gem=(int)exchange.Find("img_back/Slider").GetComponent<Slider>().value;
		// A zero amount, or more gems than the player holds, does nothing and shows no message.
		if(gem>0)
		{
			if(GameData.Player.Gem>=gem)
			{
				GameData.SetGem(-gem);
				GameData.SetMoney_L(((long)gem)*((long)GetPerMoney()));
				GameLogic.SystemMsg(LanguageBase.GetString(448));
				
				// After the exchange, the refresh shows the new balances and resets the slider to
				// 0 with the new gem maximum.
				UpdateUI();
			}
		}
	}
	
	private int GetPerMoney()
	{
		// The rate is the base amount times the money scale, truncated. Example: 100 × 1.5 gives
		// 150 money per gem.
		return (int)(GameDefine.StartGemExchangeMoney*GameData.GetMoneyScale());
	}
	
	//--------------------------------------------------------------------------------------
	void Start () {
		list=thisUI.Find("window/list");
		exchange=thisUI.Find("window/exchange");
	}
	
	void Update () {
		
	}
}
