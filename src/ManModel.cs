/*
 * Shows one of two animated models, chosen by value 0 or 1. It swaps between them whenever the
 * Listener event it subscribed to in Start arrives. Each swap also updates the shared name label,
 * saves the choice under key and replays a short bounce.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManModel : Listener
{
    [Header("Models")]
    public Animator[] animators;

    [Header("Saved")]
    public string key;

    public int value;

    IEnumerator Bounce()
    {
        // The bounce reads value again after the 0.1-second wait, so a toggle during the wait
        // resets the other model instead.
        animators[value].SetBool("Grounded", false);
        yield return new WaitForSeconds(0.1f);
        animators[value].SetBool("Grounded", true);
    }

    public void ToggleGender()
    {
        Debug.Log("toggle gender");

        // Any value other than 1 becomes 1: 0 becomes 1, 1 becomes 0, and 5 becomes 1.
        value = value == 1 ? 0 : 1;
        Debug.Log("valuevalue" + value);

        if(value == 0) {
            TextField._instance.texName.text = "小红";
        } else if(value == 1) {
            TextField._instance.texName.text = "小明";
        }
        Set();
        Saver.SetInt(key, value);
        animators[value].SetBool("Grounded", true);
        StartCoroutine(Bounce());
    }

    public override void Start()
    {
        base.Start();
        animators[0].SetBool("Grounded", true);
        animators[1].SetBool("Grounded", true);
        Set();
    }

    public override void Send(string e)
    {
        base.Send(e);
        ToggleGender();
    }

    void Set()
    {
        animators[0].gameObject.SetActive(value == 0);
        animators[1].gameObject.SetActive(value == 1);
    }
}
