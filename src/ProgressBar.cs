/*
 * Loads level and sublevel from the saved keys, using the inspector values as defaults, and shows
 * the current and next level with a slider. OnProgress advances the sublevel, wrapping to the next
 * level after 3, then saves and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
	[Header("Settings")]
    public string levelKey;
    public int levelNum;
    public string sublevelKey;
    public int sublevelNum;

	[Header("Slider")]
	public Slider slider;
	public Text level1Text;
	public Text level2Text;

    public void OnProgress () {
		Debug.Log("progress...");
		sublevelNum++;
		if (sublevelNum > 3) {
			sublevelNum = 1;
			levelNum++;
		}
		Saver.SetInt(levelKey, levelNum);
		Saver.SetInt(sublevelKey, sublevelNum);
		Set();
	}

	void Start () {
		slider = GetComponent<Slider>();
		levelNum = Saver.GetInt(levelKey, levelNum);
		sublevelNum = Saver.GetInt(sublevelKey, sublevelNum);
		Debug.Log("level: " + levelNum + ", sublevel: " + sublevelNum);
		Set();
	}

	void Set () {
		level1Text.text = levelNum + "";
		level2Text.text = (levelNum + 1) + "";
		// Sublevel 1 shows 0 and sublevel 3 shows 2/3, so this bar never fills completely.
		float finalPerc = (sublevelNum - 1) / 3f;
		slider.value = finalPerc;
	}
}
