/*
 * Makes the attached light flicker: it eases back to its starting intensity while a random wait
 * runs down, then plays blinkSound and dims at speed to intensity times multiplier before starting
 * over.
 */
using UnityEngine;

public class Blinking: MonoBehaviour
{
	public float intensity;
	public AudioClip blinkSound;
	public float speed;
	public float multiplier;

	bool powerDown = false;
	public float timeToBlink;

	void Start ()
	{
		intensity = light.intensity;
	}

	void Update ()
	{
		if (powerDown)
		{
			light.intensity -= Time.deltaTime * speed;
			if (light.intensity <= intensity * multiplier)
			{
				light.intensity = intensity * multiplier;
				powerDown = false;
				// The draw runs from -2 to 10 and is clamped to at least 0.1, so about one wait in
				// six is the 0.1 second minimum.
				timeToBlink = Mathf.Clamp(Random.Range(-2f, 10f), 0.1f, 10f);
			}
		}
		else
		{
			light.intensity = Mathf.MoveTowards(light.intensity, intensity, Time.deltaTime * speed);
			timeToBlink -= Time.deltaTime;
			if (timeToBlink <= 0)
			{
				powerDown = true;
				audio.PlayOneShot(blinkSound);
			}
		}
	}
}
