/*
 * Rotates by speed degrees every frame, so the turn rate follows the frame rate.
 */
using UnityEngine;

public class RotatoVar : MonoBehaviour
{
    public Vector3 speed;

    void Update()
    {
        transform.Rotate(speed.x, speed.y, speed.z);
    }
}
