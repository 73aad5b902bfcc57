/*
 * Each frame, turns the object's forward axis directly away from cam so its text faces the camera.
 */
using UnityEngine;

public class TextLook : MonoBehaviour
{
    public Camera cam;

    void Update()
    {
        if(cam.transform) transform.LookAt(transform.position - (cam.transform.position - transform.position));
    }
}
