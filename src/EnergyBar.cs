using UnityEngine;

/// <summary>
/// Energy bar: the filler's x scale is the value over the maximum.
/// </summary>
public class EnergyBar : MonoBehaviour {

	public Transform filler;
	public float maxValue = 5f;

	public void updateBar(float value)
	{
		filler.localScale = new Vector3(value / maxValue, 1f, 1f);
	}
}
