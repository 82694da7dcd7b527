/// <summary>
/// One part of a gun (stock, cartridge, scope, barrel or other); the menu reads none of its data.
/// </summary>
[System.Serializable]
public class GunPartData {
}
