/*
 * Plays the object's sound on each 2D hit, scaled by impact speed; a relative speed of 3 gives
 * volume 0.5.
 */
using UnityEngine;

public class BallObject : BaseObject
{
	public float VolumeKoef = 6f;

	void OnCollisionEnter2D(Collision2D col)
	{
		if (ObjectSoundAudioSource)
		{
			ObjectSoundAudioSource.volume = col.relativeVelocity.magnitude / VolumeKoef;
			ObjectSoundAudioSource.Play();
		}
    }
}
