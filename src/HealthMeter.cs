/*
 * Tints the light from levels by the Health variable, clamped to the array's range, and updates
 * only when the value changes.
 */
using UnityEngine;

public class HealthMeter: MonoBehaviour
{
	public Color[] levels;
	public int lastHealth = 3;

	void SetLevel (int health)
	{
		light.color = levels[Mathf.Clamp(health, 0, levels.Length - 1)];
	}

	void Start ()
	{
		SetLevel(lastHealth);
	}

	void Update ()
	{
		int newHealth = Variables.values["Health"];
		if (newHealth != lastHealth)
		{
			lastHealth = newHealth;
			SetLevel(lastHealth);
		}
	}
}
