/*
 * Clicking closes the no-money tip, but only when a MainGUIManager instance exists.
 */
using UnityEngine;

public class Btn_NoMoney_Cancel : MonoBehaviour {
	
	void OnClick() {
		if (null != MainGUIManager.instance) {
			MainGUIManager.instance.CloseNoMoneyTips();
		}
	}
}
