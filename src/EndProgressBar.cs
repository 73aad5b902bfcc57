/*
 * Shows the end-of-race level bar. It labels the current and next level, slides the slider across
 * one third for the sublevel just played, then shows that sublevel's triangle and the next button.
 * It also advances source's counters and saves them at once, without waiting for the animation to
 * finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndProgressBar : MonoBehaviour
{
	[Header("Data")]
	public ProgressBar source;

	[Header("Look")]
	public Color grayColor;
	public Color orangeColor;

	[Header("Slider")]
	public Slider slider;
	public Text[] texts;
	public Image[] circles;
	public Image[] triangles;
	public Button nextButton;

	public void Show () {
		int levelNum = source.levelNum;
		texts[0].text = "" + levelNum;
		texts[1].text = "" + (levelNum + 1);
		circles[0].color = orangeColor;
		circles[1].color = grayColor;
		nextButton.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++) {
			triangles[i].gameObject.SetActive(false);
		}
		
		int currentSublevel = source.sublevelNum;
		// Sublevel 2 slides from 1/3 to 2/3; sublevel 3 fills the bar to 1 and then turns the
		// next-level circle orange.
		float startCompletion = (currentSublevel - 1) / 3f;
		float endCompletion = currentSublevel / 3f;
		
		StartCoroutine(slideSlider());

		// The coroutine uses the sublevel captured before the increment below, so it marks the
		// sublevel that was just finished.
		IEnumerator slideSlider () {
			float time = 0f;
			float dur = 1f;
			
			while (time < dur)
			{
				time += Time.deltaTime;
				
				float complete = Tools.Juice(time / dur, Tools.Flavor.SMOOTH);
				slider.value = Mathf.Lerp(startCompletion, endCompletion, complete);
				
				yield return new WaitForEndOfFrame();
			}
			
			triangles[currentSublevel - 1].gameObject.SetActive(true);
			nextButton.gameObject.SetActive(true);
			if (currentSublevel == 3)
			{
				circles[1].color = orangeColor;
			}
		}

		// Wraps after 3: level 4, sublevel 3 becomes level 5, sublevel 1.
		source.sublevelNum++;
		if (source.sublevelNum > 3)
		{
			source.sublevelNum = 1;
			source.levelNum++;
		}
		Saver.SetInt("current_sublevel", source.sublevelNum);
		Saver.SetInt("current_level", source.levelNum);
	}
}
