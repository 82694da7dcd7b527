/*
 * Shows how many heal and smoke-bomb items the player owns by copying the StoreManager counts into
 * two labels at Start; calling InitItemPanel again refreshes them.
 */
using UnityEngine;

public class GUI_MoneyShop_Manager : MonoBehaviour {

	public static GUI_MoneyShop_Manager instance = null;
	
	public UILabel UIHealLabel;
	public UILabel UISmokeBombLabel;
	
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	private void Init()
	{
		InitItemPanel();
	}
	
	public void InitItemPanel()
	{
		// Init the value 
		UIHealLabel.text = StoreManager.instance.HealOwnedNum.ToString();
		UISmokeBombLabel.text = StoreManager.instance.BombOwnedNum.ToString();
	}
}
