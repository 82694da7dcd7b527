/*
 * Initializes Unity Ads with the inspector-set appId on supported platforms and shows a video ad.
 * When the ad plays to the end, freeGoldNum gold is added through PlayerDataManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class QY_UnityAdsManager : MonoBehaviour 
{
	public string appId;
	/// <summary>
	/// Static, so the reward amount is shared by the static show and result path and by every
	/// instance.
	/// </summary>
	public static int freeGoldNum = 3;
	
	void Awake () 
	{
		if (Advertisement.isSupported) 
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(appId,false);
		} 
		else 
		{
			Debug.Log("Platform not supported");
		}
		
	}

	public static bool isReady()
	{
		return Advertisement.isReady();
	}

	/// <summary>
	/// Does nothing when no ad is ready. The outcome arrives later through HandleShowResult rather
	/// than as a return value.
	/// </summary>
	public static void ShowVedioAds()
	{
		if(Advertisement.isReady()) 
		{
			var options = new ShowOptions { pause = true, resultCallback = HandleShowResult };
			Advertisement.Show(null, options);
		}
	}

	private static void HandleShowResult (ShowResult result) 
	{
		switch (result) 
		{
			case ShowResult.Finished:
				PlayerDataManager.MoneyManager.AddGold(freeGoldNum);
				Debug.Log ("The ad was successfully shown.");
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
		}
	}
}
