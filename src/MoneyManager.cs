using UnityEngine;

/// <summary>
/// Gold and cash ("Crash"), kept in PlayerPrefs; sits beside Game_Common and is loaded by
/// PlayerDataManager.Init.
/// </summary>
public class MoneyManager : MonoBehaviour {
	private int Gold;
	private int Cash;

	public void Init() {
		Gold = PlayerPrefs.GetInt("Gold", 0);
		Cash = PlayerPrefs.GetInt("Cash", 0);
	}

	public int GetGold() {
		return Gold;
	}

	public int GetCash() {
		return Cash;
	}

	public void AddGold(int theNum) {
		Gold += theNum;
		PlayerPrefs.SetInt("Gold", Gold);
	}

	public void AddCrash(int theNum) {
		Cash += theNum;
		PlayerPrefs.SetInt("Cash", Cash);
	}

	/// <summary>
	/// False, and nothing spent, when the gold is short.
	/// </summary>
	public bool SpendGold(int theNum) {
		if (Gold < theNum) {
			return false;
		}
		AddGold(-theNum);
		return true;
	}
}
