/*
 * Pulses uniform scale between 1.8 and about 2.45, since smoothstep of 0.6 is 0.648.
 */
using UnityEngine;

public class PulsarVar : MonoBehaviour
{
    void Update()
    {
        float perc = Tools.Juice(Mathf.PingPong(Time.time * 0.6f, 0.6f), Tools.Flavor.SMOOTH); // 0.6 reps, optimal offset!
        transform.localScale = Vector3.one * (1.8f + perc);
    }
}
