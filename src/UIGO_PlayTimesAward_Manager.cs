/*
 * Animates progress toward the next play-count award and grants the award gun when the count is
 * reached. SetPanel shows the current count, then the AddingPlayTimes coroutine fills the bar up
 * to that count plus the last level's plays. It then asks the award system whether a gun is
 * earned. If one is, the gun is granted, equipped and shown with a play button; otherwise the
 * close button appears.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIGO_PlayTimesAward_Manager : MonoBehaviour {
	
	#region > Datas < -------------------------------
	public GameObject Container_Times;
	public UISprite UISprite_Progress_Front;
	public UILabel UILabel_Progress;
	public UIButton UIBtn_Close;

	public GameObject Container_Get;
	public UI2DSprite UI2DSprite_Gun;
	public UIButton UIBtn_EquipAndPlay;

	/// <summary>
	/// OnEnable runs before Start on the first activation, so this flag keeps SetPanel from running
	/// twice then; later activations rerun it.
	/// </summary>
	private bool IsInited = false;
	#endregion

	private void OnEnable()
	{
		if (IsInited) {
			SetPanel ();
		}
	}

	#region > Init < --------------------------------
	void Start ()
	{
		Init ();
	}

	void Init()
	{
		UIEventListener.Get (UIBtn_Close.gameObject).onClick += Btn_Close_OnClick;
		UIEventListener.Get (UIBtn_EquipAndPlay.gameObject).onClick += Btn_EquipAndPlay_OnClick;
		SetPanel ();
		IsInited = true;
	}

	void SetPanel ()
	{
		Container_Times.gameObject.SetActive (true);
		Container_Get.gameObject.SetActive (false);

		int NewPlayTimes = Game_Common.PlayTimesAwardSystem.GetNewPlayTimes ();

		UISprite_Progress_Front.fillAmount = (float)NewPlayTimes/(float)PlayTimesAwardSystem.DEF_EveryAwardTimes;
		UILabel_Progress.text = NewPlayTimes + " / " + PlayTimesAwardSystem.DEF_EveryAwardTimes;

		// Hidden while the bar animates, so the panel can only be closed after the coroutine ends
		// without an award.
		UIBtn_Close.gameObject.SetActive (false);

		StartCoroutine (AddingPlayTimes ());
	}

	IEnumerator AddingPlayTimes()
	{
		float SpriteFillAdd = 0.15f;

		int addNum = Game_Common.PlayTimesAwardSystem.GetGameLevelPlayTime ();
		int targetNum = addNum + Game_Common.PlayTimesAwardSystem.GetNewPlayTimes ();
		// Say the award needs 10 plays, 3 are stored and 2 are added: the target is 5 and the fill
		// 0.5.
		float targetFill = (float)targetNum / (float)PlayTimesAwardSystem.DEF_EveryAwardTimes;

		if (0 < addNum) {
			Game_Common.AudioSystemManager.PlayHappy();
		}

		while (UISprite_Progress_Front.fillAmount < targetFill) {
			// Each frame adds 0.15 × fixedDeltaTime; at 0.02 that is 0.003, about 333 frames for a
			// full bar. If the target is not above the current fill, the loop is skipped.
			UISprite_Progress_Front.fillAmount += SpriteFillAdd * Time.fixedDeltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		UILabel_Progress.text = targetNum + " / " + PlayTimesAwardSystem.DEF_EveryAwardTimes;


		int awardGunIndex = Game_Common.PlayTimesAwardSystem.AddNewPlayTimeToGetAward ();

		// -1 means no award was earned by these plays.
		if (awardGunIndex != -1)
		{
			int awardTimes = Game_Common.PlayTimesAwardSystem.GetAwardTimes();
			Game_Common.PlayTimesAwardSystem.SetAwardTimes (awardTimes +1);
			GunBuyDataManager.instance.DirectGetGun (awardGunIndex);
			PlayerEquipManager.instance.SetEquipedGunIndex (awardGunIndex);
			ShowNewGun (awardGunIndex);

			Game_Common.QY_UnityAnalytics.PlayTimesAward(awardGunIndex);
		}
		else
		{
			UIBtn_Close.gameObject.SetActive (true);
		}
	}

	void ShowNewGun (int theGunIndex)
	{
		Container_Times.gameObject.SetActive (false);
		Container_Get.gameObject.SetActive (true);
		Game_Common.AudioSystemManager.PlayAward ();

		UI2DSprite_Gun.sprite2D = GunBasicDataManager.instance.BasicGunData [theGunIndex].DisplayImage;
	}
	#endregion


	void Btn_Close_OnClick(GameObject theGO)
	{
		gameObject.SetActive (false);
	}
	
	void Btn_EquipAndPlay_OnClick(GameObject theGO)
	{
		Application.LoadLevel ("Stage_" + PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex.ToString());
	}
}
