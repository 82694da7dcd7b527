/*
 * Defines a Unity component whose Start callback, called once before its first Update, runs no
 * code.
 */
using UnityEngine;

public class AdmobBannerHide : MonoBehaviour {

	void Start () {
	}
}
