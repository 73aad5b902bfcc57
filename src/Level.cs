/*
 * Holds an array of scene objects, set in the inspector, for positioning.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    [Header("Positioning")]
    public GameObject[] span;
}
