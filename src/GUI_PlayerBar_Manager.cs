/*
 * Shows the player's cash and gold in two labels, read from the money manager only when Refresh is
 * called.
 */
using UnityEngine;

public class GUI_PlayerBar_Manager : MonoBehaviour 
{
	public UILabel UILabel_Cash;
	public UILabel UILabel_Gold;


	private void SetMoney()
	{
		UILabel_Cash.text = PlayerDataManager.MoneyManager.GetCash().ToString();
		UILabel_Gold.text = PlayerDataManager.MoneyManager.GetGold().ToString();
	}

	public void Refresh()
	{
		SetMoney();
	}
}
