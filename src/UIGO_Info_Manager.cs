/*
 * Pop-up that shows a message with award icons and is hidden by its OK button. SetPanel first
 * hides every award slot, then sets the text, then fills one slot per pair of game item id and
 * count, in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGO_Info_Manager : MonoBehaviour 
{

	public UILabel UILabel_Info;
	public GameObject[] UIGO_AwardArray;
	public UIButton UIBtn_OK;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	private void Init()
	{
		InitPanel();	
		// The OK handler is attached in Start, so it exists only after the panel has been active
		// once.
		UIEventListener.Get(this.UIBtn_OK.gameObject).onClick += OKOnClick;
	}
	
	private void InitPanel()
	{

	}
		
	private void UpdatePanel()
	{
	}
	
	private void CloseAllAward()
	{
		for (int i = 0; i < UIGO_AwardArray.Length; i++)
		{
			UIGO_AwardArray[i].SetActive(false);
		}
	}

	public void SetPanel(string theStr,KeyValuePair<int,int>[] theArray)
	{
		CloseAllAward();
		SetLabel(theStr);

		if(theArray!=null)
		{
			for (int i = 0; i < theArray.Length; i++)
			{
				// Slots are 1-based here, so pair 0 fills slot 1.
				SetAwardUnit(i+1,theArray[i].Key,theArray[i].Value);
			}
		}
	}
	
	public void SetLabel(string theStr)
	{
		this.UILabel_Info.text = theStr;
	}
	
	public void SetAwardUnit(int theIndex,int theGameItemId,int theNum)
	{
		DataManager.GameItem tempGameItem = null;
		
		tempGameItem = Game_Common.DataManager.GetGameItem(theGameItemId);

		// Pairs beyond the number of slots, or with an unknown item id, are skipped and leave
		// their slot hidden.
		if (theIndex <= UIGO_AwardArray.Length && tempGameItem != null)
		{
			UIGO_AwardArray[theIndex-1].GetComponent<UISprite>().spriteName = tempGameItem.SpriteImageNameStr;
			UIGO_AwardArray[theIndex-1].transform.Find("Label_Num").GetComponent<UILabel>().text = theNum.ToString();
			UIGO_AwardArray[theIndex-1].SetActive(true);
		}
	}
	
	public void OKOnClick(GameObject theGO)
	{
		this.gameObject.SetActive(false);
	}
		
}
