using UnityEngine;

/// <summary>
/// Which of GunBasicDataManager's guns the player owns, kept in PlayerPrefs; the first gun is owned
/// from the start.
/// </summary>
public class GunBuyDataManager : MonoBehaviour {
	public static GunBuyDataManager instance;

	void Awake() {
		instance = this;
	}

	public int GetBuyedGunNum() {
		int theNum = 0;
		for (int i = 0; i < GunBasicDataManager.instance.BasicGunData.Length; i++) {
			theNum += PlayerPrefs.GetInt("GunBuyed_" + i, 0 == i ? 1 : 0);
		}
		return theNum;
	}

	/// <summary>
	/// Gives the gun without payment.
	/// </summary>
	public void DirectGetGun(int theGunIndex) {
		PlayerPrefs.SetInt("GunBuyed_" + theGunIndex, 1);
	}
}
