/*
 * Shows a guide image until the first mouse press or tap, then hides it and saves "isFisrtEnter"
 * as "false" so Start hides it on later launches. The object survives scene loads, and Awake makes
 * it the shared instance.
 */
using UnityEngine;

public class GuideSp : MonoBehaviour
{
    private static GuideSp _instance;
    public static GuideSp Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GuideSp();
            return _instance;
        }
    }

    public UnityEngine.UI.Image imgGuide;
	bool isFirstEnter;
	private void Awake()
    {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
    void Start()
	{
		if (PlayerPrefs.GetString("isFisrtEnter","true") == "false")
		{
			imgGuide.gameObject.SetActive(false);
		}
    }
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
			imgGuide.gameObject.SetActive(false);
			PlayerPrefs.SetString("isFisrtEnter", "false");
        }
    }
}
