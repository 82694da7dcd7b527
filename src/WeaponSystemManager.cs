/*
 * Computes weapon stats and handles gold-paid upgrades by weapon name. A name's position in
 * WeaponNameStrArray selects its row in the strengthen-info table, and the player's level comes
 * from the strengthen data dictionary. GetWPD turns a level into displayed stats with a power
 * curve; the apply, current and upgrade methods only choose the level. Upgrading checks the cap
 * and gold, spends the gold, then raises the level.
 */
using UnityEngine;


public class WeaponSystemManager : MonoBehaviour {

        /// <summary>
        /// Order matters: index i here is the row i read from the strengthen-info table in GetWPD
        /// and returned by GetWeaponIndex.
        /// </summary>
        public static string[] WeaponNameStrArray = {
                "DE",
                "MP5",
                "UMP",
                "AK",
                "M4",
                "M249",
                "PSG",
                "M82A1"
        };

        public void ApplyWeaponStrengthenProperty( string theWeaponNameStr,  SGunDetail theSGD )
		{

				// Copies the stats for the current level onto the gun detail; a name missing from
				// the dictionary makes the indexer throw.
				WeaponPropertyDisplay theWPD = GetWPD(theWeaponNameStr, Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponNameStr].Lv );

				theSGD.SGD_Accur = theWPD.accur;
				
				theSGD.SGD_DMG = theWPD.dmg;
				
				theSGD.SGD_F_RATE = theWPD.f_rate;
				
				theSGD.SGD_ReLoad = theWPD.reload;
				
				theSGD.SGD_MaxAMMO = (int)theWPD.ammo;

		}

		public WeaponPropertyDisplay GetCurrentWPD( string theStr )
		{
				return GetWPD( theStr, Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theStr].Lv );
		}

		public WeaponPropertyDisplay GetUpgradeWPD( string theStr )
		{ 
				// Gives the next level's stats; at the cap GetWPD clamps the level, so this equals
				// the current stats.
				return GetWPD( theStr, Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theStr].Lv + 1 );
		}



		public class WeaponPropertyDisplay
		{
				public float accur;
				public float dmg;
				public float f_rate;
				public float reload;
				public float ammo;
		}

		private WeaponPropertyDisplay GetWPD( string theStr, int theLv )
		{
				WeaponPropertyDisplay theWPD;

				theWPD = new WeaponPropertyDisplay();

				int maxLV;

				maxLV = GetWeaponMaxLv(theStr);

				// Levels above the cap are clamped; for example, 60 becomes 50.
				theLv = (theLv <= maxLV) ? theLv : maxLV;

			    for( int i = 0 ; i < WeaponNameStrArray.Length ; i++)
				{
						if( theStr == WeaponNameStrArray[i])
						{
								// Each stat is A times (lv - 1) to the power N, plus B, so level 1
								// yields B when N is positive. For example, A 2, N 1 and B 10 at
								// level 3 give 2 times 2, plus 10, which is 14. A name not in the
								// array leaves every stat at zero.
								theWPD.accur = Game_Common.DataManager.WeaponStrengthenInfoArray[i].accur.Param_A * Mathf.Pow( theLv - 1, Game_Common.DataManager.WeaponStrengthenInfoArray[i].accur.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].accur.Param_B ;
								theWPD.dmg = Game_Common.DataManager.WeaponStrengthenInfoArray[i].dmg.Param_A * Mathf.Pow( theLv - 1, Game_Common.DataManager.WeaponStrengthenInfoArray[i].dmg.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].dmg.Param_B ;
								theWPD.f_rate = Game_Common.DataManager.WeaponStrengthenInfoArray[i].f_rate.Param_A * Mathf.Pow( theLv - 1, Game_Common.DataManager.WeaponStrengthenInfoArray[i].f_rate.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].f_rate.Param_B ;
								theWPD.reload = Game_Common.DataManager.WeaponStrengthenInfoArray[i].reload.Param_A * Mathf.Pow( theLv - 1, Game_Common.DataManager.WeaponStrengthenInfoArray[i].reload.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].reload.Param_B ;
								// Ammo uses only its B term, so it is the same at every level.
								theWPD.ammo = Game_Common.DataManager.WeaponStrengthenInfoArray[i].ammo.Param_B;
						}
				}
			
				theWPD.accur = (float)System.Math.Round( theWPD.accur, 2);
				theWPD.dmg = (float)System.Math.Round( theWPD.dmg, 2);
				// Fire rate keeps three decimals; the other stats keep two.
				theWPD.f_rate = (float)System.Math.Round( theWPD.f_rate, 3);
				theWPD.reload = (float)System.Math.Round( theWPD.reload, 2);
				theWPD.ammo = (float)System.Math.Round( theWPD.ammo, 2);
				return theWPD;
		}
	
        public bool UpgradeWeapon(string theWeaponSaveStr)
        {
				if( CanWeaponUpgrade(theWeaponSaveStr) )
				{
						int lv;
						int maxLv;

						if(IfWeaponMaxLv(theWeaponSaveStr, out lv, out maxLv))
						{
									return false;
						}

						int gold;

						// The cost row is the current level minus one, so a level-1 weapon pays
						// entry 0.
						gold = Game_Common.DataManager.WeaponUpgradeCostArray[lv - 1].GoldCost;

						PlayerDataManager.MoneyManager.SpendGold(gold);

						Game_Common.PlayerDataManager.WeaponStrengthen(theWeaponSaveStr);


						

						return true;
				}
				else
				{
						int lv;
						int maxLv;

						// At the cap the upgrade fails without the no-money tips.
						if(!IfWeaponMaxLv(theWeaponSaveStr, out lv, out maxLv))
						{
								MainGUIManager.instance.OpenNoMoneyTips();
						}

						Debug.Log ("upgrade fail!");
						return false;
				}

        }

		public int GetWeaponIndex( string theWeaponSaveStr )
		{
				for( int i = 0 ; i < WeaponNameStrArray.Length ; ++i )
				{
						if( theWeaponSaveStr == WeaponNameStrArray[i])
						{
								return i;
						}
				}

				return -1;
		}

		public int GetWeaponMaxLv( string theWeaponSaveStr )
		{
				// Every weapon caps at level 50 regardless of name.
				return 50;
		}

		public bool IfWeaponMaxLv( string theWeaponSaveStr, out int theTargetLv, out int theMaxLv  )
		{
				int maxLv;

				maxLv = GetWeaponMaxLv(theWeaponSaveStr);

				theMaxLv = maxLv;

				// theTargetLv receives the current level, not the next one; the result turns true
				// once that level reaches the cap.
				theTargetLv = Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponSaveStr].Lv;

				if(theMaxLv <= theTargetLv )
				{
						return true;
				}
				return false;
		}

		public bool CanWeaponUpgrade(string theWeaponSaveStr)
		{
				
				int toLV;
				int maxLV;

				if(IfWeaponMaxLv(theWeaponSaveStr, out toLV, out maxLV))
				{
						return false;
				}
				
				int gold;

				gold = Game_Common.DataManager.WeaponUpgradeCostArray[toLV - 1].GoldCost;

				// Gold must at least equal the cost, so exactly enough gold passes.
				if(PlayerDataManager.MoneyManager.GetGold() < gold)
				{
						return false;
				}

				
				
				return true;
				
		}

		public int GetWeaponLv( string theStr )
		{
				return Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theStr].Lv ;
		}
	
}
