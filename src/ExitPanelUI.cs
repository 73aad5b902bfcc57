/*
 * Handles the exit panel's three buttons. Each one clears ADManager's panel flag, sets the time
 * scale back to 1 and destroys the panel. Yes also exits the application on Android.
 */
using UnityEngine;

public class ExitPanelUI : MonoBehaviour
{
	public void Btn_Yes()
	{
		ADManager.isExistExitPanel = false;
		Time.timeScale = 1f;
		Destroy(this.gameObject);
		if (Application.platform == RuntimePlatform.Android) {
			AndroidManager.ApplicationExit ();
		}
	}

	public void Btn_No()
	{
		ADManager.isExistExitPanel = false;
		Time.timeScale = 1f;
		Destroy(this.gameObject);
	}

	public void Btn_Close()
	{
		ADManager.isExistExitPanel = false;
		Time.timeScale = 1f;
		Destroy(this.gameObject);
	}

}
