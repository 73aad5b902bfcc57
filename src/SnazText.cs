using UnityEngine;

/// <summary>
/// The victory page's title text effect; the game calls nothing on it.
/// </summary>
public class SnazText : MonoBehaviour
{
}
