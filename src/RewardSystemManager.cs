/*
 * Expands a reward id into a flat list of (game item id, count) pairs and grants them to the
 * player. GetRewardList walks nested rewards with a stack: a Reward entry pushes the referenced
 * reward id once per unit of its count, so nested counts multiply, and a GameItem entry adds a
 * pair. If reward A gives item 7 x3 plus reward B x2, and B gives item 9 x1, the result is
 * (7,3),(9,1),(9,1). Pairs are not merged, and ids with no reward data add nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardSystemManager : MonoBehaviour {
	/// <summary>
	/// theRewardIndex is 1-based into GetRewardList. If it is past the end, or the item id is
	/// unknown to GameItemDict, the result is an empty string.
	/// </summary>
	public string GetRewardSpriteName(int theRewardId, int theRewardIndex) {
		string theRewardSpriteName = string.Empty;
		
		List<KeyValuePair<int, int>> theRewardKeyValuePairArray = GetRewardList(theRewardId);
		
		if(theRewardIndex <= theRewardKeyValuePairArray.Count) {
			if(Game_Common.DataManager.GameItemDict.ContainsKey(theRewardKeyValuePairArray[theRewardIndex-1].Key)) {
				theRewardSpriteName = Game_Common.DataManager.GameItemDict[theRewardKeyValuePairArray[theRewardIndex-1].Key].SpriteImageNameStr;
			}
		}
		
		return theRewardSpriteName;
	}
	
	/// <summary>
	/// Returns 0 under the same conditions where GetRewardSpriteName returns an empty string.
	/// </summary>
	public int GetRewardNum(int theRewardId, int theRewardIndex) {
		int theGetNum = 0;
		
		List<KeyValuePair<int, int>> theRewardKeyValuePairArray = GetRewardList(theRewardId);
		
		if(theRewardIndex <= theRewardKeyValuePairArray.Count) {
			if(Game_Common.DataManager.GameItemDict.ContainsKey(theRewardKeyValuePairArray[theRewardIndex-1].Key)) {
				theGetNum = theRewardKeyValuePairArray[theRewardIndex-1].Value;
			}
		}
		
		return theGetNum;
	}
	
	public List<KeyValuePair<int, int>> GetRewardList(int theRewardId) {
		DataManager.RewardData theRewardData = null;
		
		List<int> theRewardIdToExecuteList = new List<int>();
		List<KeyValuePair<int, int>> theResultList = new List<KeyValuePair<int, int>>();
		
		theRewardIdToExecuteList.Add(theRewardId);
		
		while(0 < theRewardIdToExecuteList.Count) {
			int theIdToExecute = theRewardIdToExecuteList[theRewardIdToExecuteList.Count-1];
			theRewardIdToExecuteList.RemoveAt(theRewardIdToExecuteList.Count-1);
			
			theRewardData = Game_Common.DataManager.GetRewardData(theIdToExecute);
			if(null != theRewardData) {
				for(int i=0;i<theRewardData.RewardTypeEnumArray.Length;i++) {
					if(DataManager.ERewardType.GameItem == theRewardData.RewardTypeEnumArray[i]) {
						theResultList.Add(new KeyValuePair<int, int>(theRewardData.ParamArray[i], theRewardData.NumArray[i]));
					}
					else if(DataManager.ERewardType.Reward == theRewardData.RewardTypeEnumArray[i]) {
						for(int j=0;j<theRewardData.NumArray[i];j++) {
							theRewardIdToExecuteList.Add(theRewardData.ParamArray[i]);
						}
					}
				}
			}
		}
		
		return theResultList;
	}
	
	/// <summary>
	/// The popup is skipped when no MainGUIManager instance exists, but the items are still
	/// granted.
	/// </summary>
	public void ObtainReward(int theRewardId) {
		List<KeyValuePair<int, int>> theResultList = GetRewardList(theRewardId);
		
		if(null != MainGUIManager.instance) {
			MainGUIManager.instance.OpenInfo("Congratulations!\nYou get:", theResultList.ToArray());
		}
		
		Game_Common.PlayerDataManager.ObtainGameItems(theResultList.ToArray());
	}
}
