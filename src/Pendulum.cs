/*
 * Swings the local z rotation between minAngle and maxAngle with smoothstep easing; timeScalar
 * sets the speed and offset shifts the phase.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour
{
    [Header("Motion")]
    public float minAngle, maxAngle, timeScalar, offset;

    void Update()
    {
        float perc = Tools.Juice(Mathf.PingPong(Time.time * timeScalar + offset, 1), Tools.Flavor.SMOOTH);
        float a = minAngle + perc * (maxAngle - minAngle);
        Vector3 v = transform.localEulerAngles;
        v.z = a;
        transform.localEulerAngles = v;
    }
}
