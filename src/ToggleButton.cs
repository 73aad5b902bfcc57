/*
 * Cycles a button through its states objects and shows only the one at value. Start loads value
 * from saved preferences under key, using the inspector value as the default, hooks the click and
 * makes the button's own image clear. Each click advances value, wraps to 0 past the last state
 * and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    [Header("Settings")]
    public string key;
    public int value;

    [Header("Button")]
    public GameObject[] states;

    public void OnToggle()
    {
        Debug.Log("toggle...");
        value++;
        if(value >= states.Length) value = 0;
        Saver.SetInt(key, value);
        Set();
    }

    void Start()
    {
        value = Saver.GetInt(key, value);
        GetComponent<Button>().onClick.AddListener(OnToggle);
        GetComponent<Image>().color = Color.clear;
        Set();
    }

    void Set()
    {
        foreach(GameObject g in states)
        {
            g.SetActive(false);
        }
        states[value].SetActive(true);
    }
}
