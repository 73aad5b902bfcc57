/*
 * Emit queues events and Update drains the queue once per frame. For each event, Update presents
 * the page mapped to it, calls Page.PopGlobal if the event is listed as a pop event, and forwards
 * it to its subscribed listener. The start-button event also moves the course from the title scene
 * to the game scene. Awake fills the page maps from every Page found in the scene, moves each page
 * to the home page position and hides it. All maps and the queue are static, so they are shared
 * across instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Broker : MonoBehaviour {
    static Dictionary<string,Page> eventToPresentPages = new Dictionary<string, Page>();
    static List<string> popEvents = new List<string>();
    static Dictionary<string, Listener> subsToListeners = new Dictionary<string, Listener>();
    static Queue<string> eventQueue = new Queue<string>();

    [Header("Home")]
    public GameObject homePage;

    [Header("Course")]
    public Course course;

    public static void Emit(string e)
    {
        Debug.Log("emit: " + e);
        eventQueue.Enqueue(e);
    }

    public static void Sub(string e, Listener l)
    {
        // Each event keeps one listener, so a later Sub for the same event replaces the earlier
        // one.
        subsToListeners[e] = l;
    }

    void Awake()
    {
        var pages = UnityEngine.Object.FindObjectsOfType<Page>();
        Debug.Log(pages.Length);

        foreach (var page in pages)
        {
            foreach (var e in page.presentEvents)
            {
                // If two pages share a present event, the page found later wins.
                eventToPresentPages[e] = page;
            }

            foreach (var e in page.popEvents)
            {
                popEvents.Add(e);
            }

            page.page.transform.position = homePage.transform.position;
            page.page.SetActive(false);
        }
    }

    void Update()
    {
        while (eventQueue.Count > 0)
        {
            var e = eventQueue.Peek();

            if (eventToPresentPages.ContainsKey(e))
            {
                eventToPresentPages[e].Present();
            }

            if (popEvents.Contains(e))
            {
                Page.PopGlobal();
            }
                
            if (subsToListeners.ContainsKey(e))
            {
                subsToListeners[e].Send(e);
            }

			if (e == "home_start_button_tapped") {
				course.TitleSceneToGameScene ();
			}

            // Dequeue comes after handling, so events emitted during handling are also processed
            // in this same frame.
            eventQueue.Dequeue();
        }
    }
}
