/*
 * Pulses uniform scale between 0.8 and about 1.02, since smoothstep of 0.3 is 0.216.
 */
using UnityEngine;

public class Pulsar : MonoBehaviour
{
    void Update()
    {
        float perc = Tools.Juice(Mathf.PingPong(Time.time * 0.6f, 0.3f), Tools.Flavor.SMOOTH); // 0.6 reps, optimal offset!
        transform.localScale = Vector3.one * (0.8f + perc);
    }
}
