/*
 * Drives the detail popup for one skill, chosen by SelectedSkillIndex, which must be set before
 * the object is enabled. Each enable refreshes the info label and the button set from the skill
 * manager's upgrade state. It also subscribes to upgrade-completion events until the popup is
 * disabled. Every action button calls into the skill manager and then hides the popup. The
 * speed-up button instead plays a Unity ad, whose static callback finds the skill again through
 * the GUI manager.
 */
using UnityEngine;

public class UIGO_SkillDetail_Window : MonoBehaviour {

		public int SelectedSkillIndex;
		/// <summary>
		/// Static pass-through so the static ad callback reaches the same manager as the instance
		/// methods.
		/// </summary>
		private static SkillManagementSystemManager SkillManagementSystemManager { get { return Game_Common.SkillManagementSystemManager; } }
		
		public UILabel UILabel_SkillInfoDetail;
		public UIButton UIBtn_SpeedUp;
		public UIButton UIBtn_FinishNow;
		public UIButton UIBtn_CancelUpgrade;
		public UIButton UIBtn_Close;
		public UIButton UIBtn_Upgrade;
		// Use this for initialization
		void Start () {
			Init ();
		}
		void OnEnable()
		{
		        // Refreshes on every activation because the popup is reused for different skills,
		        // while Start runs only once.
		        SetInfo(SelectedSkillIndex);

				SetBtns();
				// Subscribed here and removed in OnDisable, so completions reach only a visible
				// window and handlers never stack.
				UIGO_SkillManagement_Manager.OnCompleteSkillUpgrade += CompleteSkillUpgrade;
		}

		void OnDisable() {
			UIGO_SkillManagement_Manager.OnCompleteSkillUpgrade -= CompleteSkillUpgrade;
		}

		/// <summary>
		/// Recomputed every frame, so the speed-up button shows only while this skill is upgrading
		/// and an ad is ready, overriding what SetBtns set.
		/// </summary>
		void Update()
		{
				bool isReady;

				isReady = false;

				int theSkillID = SkillManagementSystemManager.GetSkillID(SelectedSkillIndex);

				if ( SkillManagementSystemManager.IsSkillInUpgrading(theSkillID) && UnityEngine.Advertisements.Advertisement.isReady())
				{
						isReady = true;

				}
				UIBtn_SpeedUp.gameObject.SetActive(isReady);


		}

		void Init()
		{
				SetInfo(SelectedSkillIndex);
				SetBtns();
				
				// Click handlers are attached once in Start, unlike the per-enable refresh.
				UIEventListener.Get( UIBtn_SpeedUp.gameObject ).onClick += Btn_SpeedUp_OnClick;
				UIEventListener.Get( UIBtn_FinishNow.gameObject ).onClick += Btn_FinishNow_OnClick;
				UIEventListener.Get( UIBtn_CancelUpgrade.gameObject ).onClick += Btn_CancelUpgrade_OnClick;
				UIEventListener.Get( UIBtn_Close.gameObject ).onClick += Btn_Close_OnClick;
				UIEventListener.Get( UIBtn_Upgrade.gameObject ).onClick += Btn_Upgrade_OnClick;
		}



		void SetInfo( int theSkillIndex )
		{
				DataManager.SkillManagement_Data theSkillData;
		
				theSkillData = SkillManagementSystemManager.GetSkillManagementData( theSkillIndex );

				// The label reads as info, then the current value, then the next value; for
				// example, current 5 and next 6 give "info + 5 -> 6".
				UILabel_SkillInfoDetail.text = theSkillData.SkillInfo + " + " + SkillManagementSystemManager.GetSkillValue(theSkillData.SkillID).ToString();
				UILabel_SkillInfoDetail.text += " -> " + SkillManagementSystemManager.GetSkillNextValue(theSkillData.SkillID).ToString();

		}

	  	void SetBtns()
	 	{
				int theSkillID;
			
				theSkillID = SkillManagementSystemManager.GetSkillID(SelectedSkillIndex);
			    // There are two mutually exclusive button sets: while upgrading, speed-up,
			    // finish-now with its cost, cancel and close; otherwise only upgrade and close.
			    if( SkillManagementSystemManager.IsSkillInUpgrading(theSkillID) )
			    {
						UIBtn_SpeedUp.gameObject.SetActive(true);
						UIBtn_FinishNow.gameObject.SetActive(true);
						// Writes the finish-now cost into the label at child path Sprite/Label,
						// which must exist under the button.
						UIBtn_FinishNow.transform.Find("Sprite/Label").gameObject.GetComponent<UILabel>().text = ""+ SkillManagementSystemManager.GetFinishNowCost(theSkillID);
						UIBtn_CancelUpgrade.gameObject.SetActive(true);
						UIBtn_Close.gameObject.SetActive(true);

						UIBtn_Upgrade.gameObject.SetActive(false);

				}
			    else
			    {
						UIBtn_Upgrade.gameObject.SetActive(true);
						UIBtn_Close.gameObject.SetActive(true);

						UIBtn_SpeedUp.gameObject.SetActive(false);
						UIBtn_FinishNow.gameObject.SetActive(false);
						UIBtn_CancelUpgrade.gameObject.SetActive(false);
				}

		}
	

		void CompleteSkillUpgrade( int theSkillIndex )
		{
			// The event carries a skill index, so completions of other skills are ignored.
			if( theSkillIndex == SelectedSkillIndex)
			{
				SetInfo(SelectedSkillIndex);
				
				SetBtns();
			}
		}

		void Btn_Upgrade_OnClick( GameObject theGO)
		{
			int theSkillID = SkillManagementSystemManager.GetSkillID(SelectedSkillIndex);
			int theSkillIndex = SelectedSkillIndex;


			// Skill points are checked before free labs, so with neither available, the
			// skill-point notice is the one shown.
			if(SkillManagementSystemManager.GetSkillPoint() < 1)
			{
				MainGUIManager.instance.UIGO_NotEnough_Manager.SetSkillPoint();
				MainGUIManager.instance.OpenNotEnough();
			}
			else if(SkillManagementSystemManager.GetEmptySkillLabCount() < 1)
			{
				MainGUIManager.instance.UIGO_NotEnough_Manager.SetSkillLab();
				MainGUIManager.instance.OpenNotEnough();

			}

			SkillManagementSystemManager.StartUpgradeSkill(theSkillID);
			// The index joins the manager's upgrading list only if the skill manager reports the
			// skill as upgrading after the start call.
			if( SkillManagementSystemManager.IsSkillInUpgrading(theSkillID) )
			{
					MainGUIManager.instance.UIGO_SkillManagement_Manager.UpgradingSkillIndexList.Add(theSkillIndex);
			}

			gameObject.SetActive(false);
		}

		void Btn_SpeedUp_OnClick( GameObject theGO )
		{ 
				if( UnityEngine.Advertisements.Advertisement.isReady() )
				{ 
						// pause = true asks the ad system to pause the game while the ad plays;
						// the outcome comes back through HandleShowResult.
						UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions { pause = true, resultCallback = HandleShowResult }; 
						UnityEngine.Advertisements.Advertisement.Show(null, options);
				}

				
				// The popup closes right after the request, so the result arrives while this
				// window is inactive.
				gameObject.SetActive(false);
		}


	/// <summary>
	/// Being static, it reads the selected index from the window held by the skill management
	/// manager. Only a finished ad speeds up the upgrade; skipped or failed ads just log.
	/// </summary>
	private static void HandleShowResult (UnityEngine.Advertisements.ShowResult result) {
		switch (result)
		{
			case UnityEngine.Advertisements.ShowResult.Finished:
				
				int theSkillID = SkillManagementSystemManager.GetSkillID( MainGUIManager.instance.UIGO_SkillManagement_Manager.UIGO_SkillDetail_Window.SelectedSkillIndex);
				SkillManagementSystemManager.SpeedUpUpgradeSkill(theSkillID);

				Debug.Log ("The ad was successfully shown.");
				break;
			case UnityEngine.Advertisements.ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case UnityEngine.Advertisements.ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
		}
	}

		void Btn_FinishNow_OnClick( GameObject theGO )
		{
				int theSkillID = SkillManagementSystemManager.GetSkillID(SelectedSkillIndex);

				SkillManagementSystemManager.FinishNowUpgradeSkill(theSkillID);

				gameObject.SetActive(false);
		}

		void Btn_CancelUpgrade_OnClick( GameObject theGO )
		{ 
				int theSkillID = SkillManagementSystemManager.GetSkillID(SelectedSkillIndex);

				SkillManagementSystemManager.CancelUpgradeSkill(theSkillID);

				gameObject.SetActive(false);
		}
		
		void Btn_Close_OnClick( GameObject theGO )
		{ 
				gameObject.SetActive(false);
		}

}
