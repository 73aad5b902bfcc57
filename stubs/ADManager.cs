// Stand-in for the ad service's manager, which is not to be had here: it shows no ads and only logs the
// placement asked for; as the service's manager does, the phone's back key opens the exit-panel prefab.
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public static ADManager Instance;
    public static bool isExistExitPanel;

    public GameObject exitPanelPrefab;

    public void OpenAd(string placement) => Debug.Log("ad: " + placement);

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isExistExitPanel)
        {
            Instantiate(exitPanelPrefab);
            isExistExitPanel = true;
            Time.timeScale = 0f;
        }
    }
}
