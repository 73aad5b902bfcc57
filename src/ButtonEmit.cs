/*
 * Wires the attached Button so each tap plays a sound, emits event e through Broker, and spawns
 * guidePref only on the home start event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEmit : MonoBehaviour
{
	[Header("Settings")]
	public string e;
	public GameObject guidePref;

	public void OnTap () {
		Debug.Log("tap...");
		SoundManager_IXBEDOR._soundManager.play("BGM");
		Broker.Emit(e);
		if (e == "home_start_button_tapped")
		{
			Instantiate(guidePref);
		}
	}

	void Awake () {
		this.GetComponent<Button>().onClick.AddListener(OnTap);
		// The Image stays as the click target but is drawn transparent.
		this.GetComponent<Image>().color = Color.clear;
	}
}
