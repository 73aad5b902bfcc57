/*
 * Slides the object back and forth along local x, from the x recorded in Start out to 0.648 times
 * maxPos. The motion follows smoothstep of a 0 to 0.6 ping-pong whose speed is timeScalar.
 */
using UnityEngine;

public class Puncher : MonoBehaviour
{
    [Header("Motion")]
    public float maxPos, timeScalar;
    float startX;

    void Start()
    {
        startX = transform.localPosition.x;
    }

    void Update()
    {
        float perc = Tools.Juice(Mathf.PingPong(Time.time * timeScalar, .6f), Tools.Flavor.SMOOTH); // 0.6 reps, optimal offset!
        Vector3 v = transform.localPosition;
        v.x = startX + perc * maxPos;
        transform.localPosition = v;
    }
}
