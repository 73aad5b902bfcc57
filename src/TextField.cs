/*
 * Binds an InputField to a saved string. Awake loads the value under key, using the inspector
 * value as default, and shows it; each end of editing saves the new text. _instance holds the last
 * one awakened.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextField : MonoBehaviour
{
	[Header("Settings")]
	public string key;
	public string value;

	[Header("Field")]
	public InputField inputField;
	public Text texName;
	public static TextField _instance;

	public void OnEndEdit (string text) {
		Debug.Log("end edit...");
		value = text;
		Saver.SetString(key, value);
	}

	void Awake () {
		_instance = this;
		value = Saver.GetString(key, value);
		inputField = GetComponent<InputField>();
		inputField.onEndEdit.AddListener(OnEndEdit);
		Set();
	}

	void Set () {
		inputField.text = value;
	}
}
