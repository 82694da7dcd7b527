/*
 * Holds a string array set in the Inspector for other scripts.
 */
using UnityEngine;

public class UIGO_Param : MonoBehaviour {

	public string[] ParamArray;

}
