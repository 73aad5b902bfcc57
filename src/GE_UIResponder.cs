using UnityEngine;

/// <summary>
/// Handle UI events or set UI to show correct info.
/// And add extra functionality to the gameObject.
/// </summary>
public class GE_UIResponder : MonoBehaviour
{
        // Fill these two
	public string m_PackageTitle = "-";
	public string m_TargetURL = "www.unity3d.com";

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		// Set the package title via scripts instead of UI
        GameObject titleObj = GameObject.Find("Text Package Title");
        // The title object is optional. If nothing has exactly this name, the title stays as it
        // was.
        if (titleObj != null)
        {
            // Requires a Text component on the found object.
            titleObj.GetComponent<UnityEngine.UI.Text>().text = m_PackageTitle;
        }
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		
	}

    /// <summary>
    /// Triggered when user click the button, 
    /// opens the target URL in the browser
    /// </summary>
	public void OnButton_AssetName()
	{
        // The URL is opened exactly as configured.
        Application.OpenURL(m_TargetURL);
	}
}
