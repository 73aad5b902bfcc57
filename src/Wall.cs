using System.Collections;
using UnityEngine;

/// <summary>
/// The wall at the end of the course. Its vision is off for a random while, then on for a random while.
/// While it is on, the monitor player faces the runners, and after a short turn every runner still going
/// is seen and sent back to its checkpoint.
/// </summary>
public class Wall : MonoBehaviour
{
    [Header("Vision")]
    public bool visionOn;
    public GameObject monitor;
    public Player monitorPlayer;

    public void StartCycle()
    {
        StartCoroutine(Cycle());
    }

    public void StopCycle()
    {
        StopAllCoroutines();
        SetVision(false);
    }

    IEnumerator Cycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f + Random.value * 3);
            SetVision(true);
            // The turn gives runners time to halt before they can be seen.
            yield return new WaitForSeconds(0.5f);
            float lookDuration = 1f + Random.value * 3;
            while (lookDuration > 0)
            {
                lookDuration -= Time.deltaTime;
                // GoBack ignores a runner that is already being sent.
                for (int i = 0; i < 5; i++)
                {
                    Player runner = monitorPlayer.course.players[i];
                    if (runner.state == PlayerState.Going) runner.GoBack(true);
                }
                yield return null;
            }
            SetVision(false);
        }
    }

    void SetVision(bool on)
    {
        visionOn = on;
        monitor.SetActive(on);
        monitorPlayer.transform.eulerAngles = new Vector3(0f, on ? 180f : 0f, 0f);
    }
}
