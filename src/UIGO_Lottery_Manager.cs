/*
 * Daily free lottery panel. Each time it is enabled, it sets its tip from whether a draw is
 * allowed today. A click when allowed hides the button, draws a weighted reward, grants it, shows
 * it and records the draw day.
 */
using UnityEngine;

public class UIGO_Lottery_Manager : MonoBehaviour 
{

	public UILabel UILabel_Tip;
	
	public UIButton UIBtn_Lottery;
	public GameObject UIGO_ClickTip;
	
	public GameObject UIGO_RealReward;


	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	void OnEnable()
	{
		SetTips();
	}

	private void Init()
	{
		UIEventListener.Get(this.UIBtn_Lottery.gameObject).onClick += LotteryBtnOnClick;
	}
	
	private void LotteryBtnOnClick(GameObject theGO)
	{
		if (ServicePlayerData.IsCanLottery())
		{
			this.UIBtn_Lottery.gameObject.SetActive(false);
			LuckyDraw();
			UIGO_RealReward.SetActive(true);
		}
	}
	
	private void SetTips()
	{
		if (ServicePlayerData.IsCanLottery())
		{
			this.UILabel_Tip.text = "Free reward, Click every day";
			this.UIGO_ClickTip.SetActive(true);
		}
		else
		{
			this.UILabel_Tip.text = "Please wait tomorrow";
			this.UIGO_ClickTip.SetActive(false);
		}
	}
	
	private void SetRealReward(int theIndex)
	{
		UISprite tempSprite = UIGO_RealReward.transform.Find("Sprite_Image").GetComponent<UISprite>();
		UILabel tempLabel = UIGO_RealReward.transform.Find("Label_Num").GetComponent<UILabel>();
		
		// The index is 1-based, so the caller's i + 1 reads element i.
		tempSprite.spriteName = Game_Common.DataManager.GameItemDict[Game_Common.DataManager.LotteryRewardDataArray[theIndex - 1].GameItemId].SpriteImageNameStr;
		tempLabel.text = "" + Game_Common.DataManager.LotteryRewardDataArray[theIndex - 1].GameItemNum;
	}
	
	private void LuckyDraw()
	{
		// LotteryWeight values are used as ascending cumulative thresholds, so the last one is the
		// total.
		int tempTotalWeight = Game_Common.DataManager.LotteryRewardDataArray[Game_Common.DataManager.LotteryRewardDataArray.Length - 1].LotteryWeight;
		int tempRandomNum = 0;


		// Reseeds Unity's shared random generator from the system tick count before each draw.
		Random.seed = System.Environment.TickCount;
		// The integer Range excludes the maximum, so rolls run from 0 to total minus 1. With
		// thresholds 50, 80 and 100, a roll of 65 fails the first check and picks the second
		// reward.
		tempRandomNum = Random.Range(0, tempTotalWeight);
		for (int i = 0; i < Game_Common.DataManager.LotteryRewardDataArray.Length; i++)
		{
			if (tempRandomNum < Game_Common.DataManager.LotteryRewardDataArray[i].LotteryWeight)
			{
				SetRealReward(i + 1);
				Game_Common.PlayerDataManager.ObtainGameItem(Game_Common.DataManager.LotteryRewardDataArray[i].GameItemId, Game_Common.DataManager.LotteryRewardDataArray[i].GameItemNum);
				break;
			}
		}
		
		// The day is recorded after the loop, so it is recorded even if no threshold matched the
		// roll.
		ServicePlayerData.UpdateLotteryLastDay();
	}
}
