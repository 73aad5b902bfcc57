/*
 * Shows and hides UI pages through one static stack shared by every Page. Present pushes this
 * page, moves its object under stackObject and activates it. PopGlobal takes the most recently
 * presented page off the stack, moves it back under canvasObject and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Page : MonoBehaviour
{
    [Header("Events")]
    public string[] presentEvents;
    public string[] popEvents;

    [Header("Page")]
    public GameObject page;
    public GameObject stackObject;
    public GameObject canvasObject;
    public static Stack<Page> pageStack = new Stack<Page>();

    public void Present()
    {
        pageStack.Push(this);
        
        page.transform.SetParent(stackObject.transform, true);
        page.SetActive(true);
    }

    public void Pop()
    {
        page.transform.SetParent(canvasObject.transform, true);
        page.SetActive(false);
    }

    public static void PopGlobal()
    {
        // Stack.Pop throws InvalidOperationException when no page is stacked.
        pageStack.Pop().Pop();
    }
}
