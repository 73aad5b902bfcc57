/*
 * Marks the checkpoint passed once and raises the first two flag animations.
 */
using System;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    [Header("State")]
    public Boolean passed;

    [Header("Components")]
    public Animation[] flagAnims;

    public void Pass()
    {
        // Repeat passes do nothing, so the flags raise only once.
        if (passed)
        {
            return;
        }

        passed = true;
        flagAnims[0].Play("flag_raise");
        flagAnims[1].Play("flag_raise");
    }
}
