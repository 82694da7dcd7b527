/*
 * Sets the no-money OK button's label from ad readiness every frame. On click it plays a video ad
 * and logs a watch event, but only when an ad is ready.
 */
using UnityEngine;

public class Btn_NoMoney_OK : MonoBehaviour {
	
	public UILabel UILabel_Str;
	
	void Update() {
		
		if (QY_UnityAdsManager.isReady()) {
			UILabel_Str.text = "Get Free";
		}
		else {
			UILabel_Str.text = "Waiting...";
		}
		 
	}
	
	void OnClick() {
		if (QY_UnityAdsManager.isReady()) {
 			QY_UnityAdsManager.ShowVedioAds();
			Game_Common.QY_UnityAnalytics.UnityAds_Watch_MainPanel();
		}
	}
}
