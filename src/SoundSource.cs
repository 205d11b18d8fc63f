using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundSource: MonoBehaviour
{
	public delegate void Simple();

	const float fadeTime = 0.25f;

	public float defaultVolume = 1;
	float phase;
	bool isFading;
	AudioClip queuedClip;

	public Simple onEnd;

	/// <summary>
	/// If a clip is playing, the new clip waits until the current one has faded out.
	/// </summary>
	public void Play (AudioClip clip)
	{
		if (!audio.isPlaying)
		{
			
			audio.clip = clip;
			isFading = false;
			phase = 1;
			audio.Play();
		}
		else
		{
			queuedClip = clip;
			isFading = true;
		}
	}
	
	public void Stop ()
	{
		queuedClip = null;
		if (audio.isPlaying)
			isFading = true;
	}

	void Update ()
	{
		if (audio.clip != null)
		{
			// A clip that runs out while fading still finishes its fade, so a queued clip is not
			// lost and onEnd does not fire for it.
			if (audio.isPlaying || isFading)
			{
				if (isFading)
				{
					// phase falls from 1 to 0 in 0.25 s and scales the volume.
					phase -= Time.deltaTime / fadeTime;
					if (phase <= 0)
					{
						audio.Stop();
						audio.clip = null;
						isFading = false;
						phase = 1;
						if (queuedClip != null)
						{
							audio.clip = queuedClip;
							queuedClip = null;
							audio.Play();
						}
					}
				}
			}
			else
			{
				// Reached only when a clip runs out by itself; a faded-out clip is already null,
				// so onEnd does not fire for it.
				audio.clip = null;
				queuedClip = null;
				if (onEnd != null)
					onEnd();
			}
		}
		// Volume is defaultVolume times phase, so 1 plays at full defaultVolume.
		audio.volume = defaultVolume * phase;
	}
}
