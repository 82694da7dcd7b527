using UnityEngine;

/// <summary>
/// Plays the menu's sounds through the AudioSource beside it.
/// </summary>
public class AudioSystemManager : MonoBehaviour {
	public AudioClip HappyClip;
	public AudioClip AwardClip;

	public void PlayHappy() {
		GetComponent<AudioSource>().PlayOneShot(HappyClip);
	}

	public void PlayAward() {
		GetComponent<AudioSource>().PlayOneShot(AwardClip);
	}
}
