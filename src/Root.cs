/*
 * Caps the frame rate at 60 on Awake. On Start it emits app_start, then builds and sets up the
 * course.
 */
using UnityEngine;

public class Root : MonoBehaviour
{
    [Header("Course")]
    public Course course;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        Broker.Emit("app_start");

        course.Make();
        course.Setup();
    }
}
