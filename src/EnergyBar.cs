using UnityEngine;

/// <summary>
/// Energy bar: the filler's x scale is the value over the maximum; it starts at the player's energy.
/// </summary>
public class EnergyBar : MonoBehaviour {

	public Transform filler;
	public float maxValue = 5f;

	void Start()
	{
		updateBar(EnergyManager.EnergyValue);
	}

	public void updateBar(float value)
	{
		filler.localScale = new Vector3(value / maxValue, 1f, 1f);
	}
}
