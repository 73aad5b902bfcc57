/*
 * Easing for 0-to-1 progress values: Juice remaps perc through the chosen curve. LINEAR and any
 * unlisted flavor return it unchanged.
 */
using UnityEngine;

public static class Tools
{
    public enum Flavor
    {
        LINEAR, SIN, COS, QUAD, CUBE, SMOOTH, SMOOTHER, DAMP, CUBE_UP, CUBE_DOWN
    }

    public static float Juice(float perc, Flavor flavor)
    {
        switch(flavor)
        {
            case Flavor.SIN: perc = Mathf.Sin(perc * Mathf.PI * 0.5f); break;
            case Flavor.COS: perc = 1 - Mathf.Cos(perc * Mathf.PI * 0.5f); break;
            case Flavor.QUAD: perc = perc * perc; break;
            case Flavor.CUBE: perc = perc * perc * perc; break;
            // Smoothstep has zero slope at both ends: 0.5 stays 0.5, while 0.25 becomes 0.0625 ×
            // 2.5 = 0.15625.
            case Flavor.SMOOTH: perc = perc * perc * (3f - 2f * perc); break;
            case Flavor.SMOOTHER: perc = perc * perc * perc * (perc * (6f * perc - 15f) + 10f); break;
            // DAMP returns 0 at both 0 and 1, since sin(5π) is 0. In between it oscillates 2.5
            // times with a negative amplitude of about 0.14 to 0.19.
            case Flavor.DAMP: perc = 0.6f / (perc - 4.2f) * Mathf.Sin(2 * Mathf.PI * perc / 0.4f); break;
            // CUBE_UP eases out: 0.5 gives (−0.5)³ + 1 = 0.875.
            case Flavor.CUBE_UP: perc = ((perc - 1) * (perc -1) * (perc - 1) + 1); break;
            case Flavor.CUBE_DOWN: perc = perc * perc * perc; break;
            default: break; // everything else is no easing at all, linear
        }
        return perc;
    }
}
