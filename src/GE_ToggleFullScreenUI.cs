using UnityEngine;

/// <summary>
/// Toggle full screen can only be applied to stand alone and WebGL platforms,
/// so hide it on any other player platform.
/// </summary>
public class GE_ToggleFullScreenUI : MonoBehaviour
{
#region Implementation
        private int m_DefWidth;
        private int m_DefHeight;

		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start()
		{
			// Captures the startup window size so that size can be restored later.
			m_DefWidth = Screen.width;
			m_DefHeight = Screen.height;
			// Leave it as it is in the editor
			if(!Application.isEditor)
			{
				// Keep it on WebGL and stand alone players
				if(Application.platform == RuntimePlatform.WebGLPlayer
					|| Application.platform == RuntimePlatform.WindowsPlayer 
					|| Application.platform == RuntimePlatform.OSXPlayer
					|| Application.platform == RuntimePlatform.LinuxPlayer)
		        {
		            gameObject.SetActive(true);
		        }
		        // Hard kick
		        else
		        {
		            gameObject.SetActive(false);
		        }
			}
		}
	
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update()
		{
			
		}

        /// <summary>
        /// This would be triggered from Unity UG system Button.
        /// In the editor the button is disabled and its children are shown instead.
        /// </summary>
        public void OnButton_ToggleFullScreen()
        {
			// In the editor, the button is disabled and its children are shown instead of toggling
			// full screen.
			if(Application.isEditor)
			{
				if(gameObject.activeSelf)
				{
                    gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
                    // Iterating a Transform yields only its direct children.
                    foreach (Transform child in transform)
                    {
                        child.gameObject.SetActive(true);
                    }
				}
			}
			else
			{
                Screen.fullScreen = !Screen.fullScreen;
                // This reads back the value set just above.
                if (!Screen.fullScreen)
	        	{
				    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
	        	}
				else
				{
					Screen.SetResolution(m_DefWidth, m_DefHeight, false);
				}
            }
        }
#endregion
}
