/*
 * Plays a beep clip through a static handle to the last Beeper that woke, so any script can call
 * Beep() without holding a reference.
 */
using UnityEngine;

public class Beeper : MonoBehaviour
{
	public AudioClip beep;

	static Beeper instance;

	void Awake()
	{
		instance = this;
	}

	public static void Beep()
	{
		// If no Beeper has woken, or it has been destroyed, the beep is skipped.
		if (instance == null)
		{
			return;
		}

		instance.PlayBeep();
	}

	public void PlayBeep()
	{
		audio.PlayOneShot(beep);
	}
}
