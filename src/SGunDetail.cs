/// <summary>
/// A gun's battle stats, which WeaponSystemManager.ApplyWeaponStrengthenProperty overwrites.
/// </summary>
[System.Serializable]
public class SGunDetail {
	public float SGD_Accur;
	public float SGD_DMG;
	public float SGD_F_RATE;
	public float SGD_ReLoad;
	public int SGD_MaxAMMO;
}
