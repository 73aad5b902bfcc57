/*
 * Passes the fraction straight to the slider, which clamps it to its own range.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleProgressBar : MonoBehaviour
{
	[Header("Slider")]
	public Slider slider;

	public void Set (float perc) {
		slider.value = perc;
	}
}
