/*
 * Spins the object about its local y axis at speed degrees per second.
 */
using UnityEngine;

public class Rotato : MonoBehaviour
{
    public float speed = 60.0f; // 每秒旋转60度

    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
