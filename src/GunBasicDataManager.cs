using UnityEngine;

/// <summary>
/// Every gun's basic data, set in the inspector; a gun's index is its place here.
/// </summary>
public class GunBasicDataManager : MonoBehaviour {
	public static GunBasicDataManager instance;

	public GunData[] BasicGunData;

	void Awake() {
		instance = this;
	}
}
