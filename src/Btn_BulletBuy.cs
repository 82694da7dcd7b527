using UnityEngine;

/// <summary>
/// The ammo-buy button: pays the equipped gun's bullet price in cash.
/// </summary>
public class Btn_BulletBuy : MonoBehaviour {

	public static event System.Action OnBuySuccess;

	void OnClick() {
		int thePrice = GunBasicDataManager.instance.BasicGunData[PlayerEquipManager.instance.GetEquipedGunIndex()].GPrice.BulletCrash;

		// Short of cash nothing is paid and nobody is told.
		if (PlayerDataManager.MoneyManager.GetCash() < thePrice) {
			return;
		}

		PlayerDataManager.MoneyManager.AddCrash(-thePrice);

		if (null != OnBuySuccess) {
			OnBuySuccess();
		}
	}
}
