using UnityEngine;

/// <summary>
/// Level result sounds, played through Methods so the sound setting holds.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource winSound, looseSound;

	public void playwinSound()
	{
		Methods.playSound(winSound);
	}

	public void playLooseSound()
	{
		Methods.playSound(looseSound);
	}
}
