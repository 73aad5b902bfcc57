/*
 * Drives one racer, either the human one or an AI, forward along z with a rigidbody.
 * ApproachStartingLine parks it kinematic in the Pre state, and StartRace hands it to physics.
 * After that, Update pushes it forward each frame unless haltActive is set. AI racers flip
 * haltActive on random timers, may teleport close behind players[0], and may halt while the
 * course's vision is on. A danger hit ragdolls the racer and GoBack returns it to its checkpoint;
 * the finish trigger stops it and reports its index to course.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Player : MonoBehaviour
{
    [Header("Components")]
    public Rigidbody body;
    public Collider collider;
    public Animator animator;
    public GameObject[] personas;
    public TextLook textLook;
    public SpriteRenderer eyeIcon;

    [Header("Comm")]
    public Course course;

    [Header("Player player")]
    public bool isPlayer;
    public int playerIndex;

    [Header("Motion settings")]
    public bool haltActive;
    public PlayerState state;
    public float maxVel;
    public Vector3 forwardForce;
    public float goingDrag, slowingDrag, resumeVelocity;
    public RigidbodyConstraints tracked, ragdoll;
    public float dangerHitForce;
    public int ragdollLayer;
    public int playerLayer;

    [Header("Failing")]
    public Vector3 checkpointPos;
    public bool gettingSent;
    public bool gettingRagged;
    public float trackedY;

    [Header("AI")]
    public float accuracy;
    public float closestTeleportDistance;
    public float minDistanceBeforeTeleport, teleportChance;
    public float haltDuration, goDuration;

    /// <summary>
    /// Only the persona at index stays active, and its Animator becomes the one Update drives. An
    /// out-of-range index throws before anything is toggled. An empty name hides the label; any
    /// other name is written into the TextMeshPro on textLook.
    /// </summary>
    public void SetPersona(int index, string name)
    {
        animator = personas[index].GetComponent<Animator>();
        // disable everyone else
        for(int i = 0; i < personas.Length; i++)
        {
            if(i == index) personas[i].SetActive(true);
            else personas[i].SetActive(false);
        }
        animator.SetBool("Grounded", true);

        if(name == "") {
            textLook.gameObject.SetActive(false);
            return;
        }

        textLook.gameObject.SetActive(true);
        textLook.gameObject.GetComponent<TextMeshPro>().text = name;
    }

    /// <summary>
    /// Both target scales are taken from the current localScale, so a start scalar of 0 begins
    /// invisible. The last frame usually pushes time past dur, so the final line snaps to the exact
    /// end scale.
    /// </summary>
    IEnumerator ZoomIn(Transform obj, float startScalar, float endScalar, float dur, Tools.Flavor flavor)
    {
        Vector3 startScale = obj.localScale * startScalar;
        Vector3 endScale = obj.localScale * endScalar;
        float time = 0;
        while(time < dur)
        {
            time += Time.deltaTime;
            float perc = Tools.Juice(time / dur, flavor);
            obj.localScale = Vector3.Lerp(startScale, endScale, perc);
            yield return new WaitForEndOfFrame();
        }
        obj.localScale = endScale;
    }

    /// <summary>
    /// After fading, alpha is reset to 1 and the object is deactivated, so the next SetActive(true)
    /// shows it fully opaque.
    /// </summary>
    IEnumerator FadeOut(SpriteRenderer spriteRenderer, float startAlpha, float endAlpha, float dur, Tools.Flavor flavor)
    {
        float time = 0;
        while(time < dur)
        {
            time += Time.deltaTime;
            float perc = Tools.Juice(time / dur, flavor);
            float alpha = Mathf.Lerp(startAlpha, endAlpha, perc);
            Color c = spriteRenderer.color;
            c.a = alpha;
            spriteRenderer.color = c;
            yield return new WaitForEndOfFrame();
        }
        Color c2 = spriteRenderer.color;
        c2.a = 1;
        spriteRenderer.color = c2;
        spriteRenderer.gameObject.SetActive(false);
    }

    public void GoBack(bool seen)
    {
        // While a return is already running, a second call does nothing.
        if(gettingSent) return; // abort

        gettingSent = true;

        course.Haptic();

        IEnumerator go()
        {
            if(seen)
            {
                // indicate with an eye new location
                eyeIcon.gameObject.SetActive(true);
                // Saved because ZoomIn scales relative to the current scale: the first call ends
                // at s, and the second shrinks to 0.9 of s. Assigning s afterwards restores the
                // original size.
                Vector3 s = eyeIcon.transform.localScale;
                yield return ZoomIn(eyeIcon.transform, 0, 1, 0.3f, Tools.Flavor.QUAD);

                yield return new WaitForSeconds(1); // pause before moving back

                // Started without waiting, so the 0.7-second fade runs alongside the 0.7-second
                // shrink below.
                StartCoroutine(FadeOut(eyeIcon, 1, 0, 0.7f, Tools.Flavor.SIN));

                // update checkpoint
                checkpointPos.y = trackedY;
                // Y is replaced by the height recorded in ApproachStartingLine, so the racer lands
                // back at lane height even after a ragdoll fall.
                transform.position = checkpointPos;

                yield return ZoomIn(eyeIcon.transform, 1, .9f, 0.7f, Tools.Flavor.SMOOTH);
                eyeIcon.transform.localScale = s;
                eyeIcon.gameObject.SetActive(false);
            }
            else
            {
                // Ragdoll case: this one-second wait lets the impulse from OnCollisionEnter play
                // out before the body is snapped back.
                yield return new WaitForSeconds(1);

                // update checkpoint
                checkpointPos.y = trackedY;
                transform.position = checkpointPos;

                // undo ragdoll
                gettingRagged = false;
                // The tracked constraints freeze x, y and rotation, leaving only z motion; with
                // gravity off, this puts the racer back on its lane.
                gameObject.layer = playerLayer;
                body.useGravity = false;
                body.constraints = tracked;
                body.angularVelocity = Vector3.zero;
                transform.rotation = Quaternion.identity;
            }

            yield return new WaitForSeconds(.5f);

            // success!
            gettingSent = false;
            // Motion resumes at resumeVelocity along +z rather than from rest.
            body.velocity = Vector3.forward * resumeVelocity;
        }

        StartCoroutine(go());
    }

    public void StartRace()
    {
        // set physics relevant params
        body.isKinematic = false;
        GetComponent<CapsuleCollider>().enabled = true;
        // flip from PRE to STOPPED so that physics will do will do its thing
        state = PlayerState.Stopped;
        // set checkpoint
        checkpointPos = transform.position;
        // AI racers start Sync, which adds a random delay of up to one second before their first
        // go.
        if(!isPlayer) StartCoroutine(Sync());
    }

    public void ApproachStartingLine()
    {
        // Pre makes Update skip both AI control and movement.
        state = PlayerState.Pre;
        haltActive = true;
        // Every later GoBack restores this height.
        trackedY = transform.position.y;

        animator.SetInteger("Dance", 0);
        animator.SetTrigger("Stop");
        
        // prep for animations, which need to happen before rigidbody physics starts
        body.isKinematic = true;
        // Only the human racer gets interpolation, which smooths its drawn motion between physics
        // steps.
        if(isPlayer) body.interpolation = RigidbodyInterpolation.Interpolate;
    }

    void OnTriggerEnter(Collider other)
    {
        string n = other.name;
        // The Finished check stops a second trigger contact from reporting the finish twice.
        if(n == "finish_line" && state != PlayerState.Finished)
        {
            Debug.Log(playerIndex + ", finished");
            state = PlayerState.Finished;
            GetComponent<CapsuleCollider>().enabled = false;
            body.isKinematic = true;

            int which = Random.Range(0, 5) + 1; // 1,2,3,4,5
            animator.SetInteger("Dance", which);

            // Every racer reports its index; the human racer also calls PlayerPlayerFinish.
            course.NotifyFinish(playerIndex);

            if(isPlayer)
            {
                course.PlayerPlayerFinish();
            }
        }
        else if(n == "checkpoint")
        {
            if(isPlayer)
            {
                Checkpoint check = other.GetComponent<Checkpoint>();
                check.Pass();
            }
            
            // Every racer, human or AI, takes its current position as the new return point.
            checkpointPos = transform.position;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.name == "danger")
        {
            // Ignored while a return is running, so repeated danger contacts don't stack impulses.
            if(gettingSent) return;

            // In the unseen branch, GoBack waits a second before changing anything, so the ragdoll
            // settings below hold for that second before GoBack undoes them.
            GoBack(false);

            gettingRagged = true;
            gameObject.layer = ragdollLayer;
            body.constraints = ragdoll;
            body.useGravity = true;
            var dir = transform.position - collision.gameObject.transform.position;
            // Dir is not normalized, so the push grows with distance from the danger's centre: a
            // racer 2 units away gets twice the impulse of one 1 unit away.
            body.AddForce(dir * dangerHitForce, ForceMode.Impulse);
        }
    }

    void Start()
    {
        ragdoll = RigidbodyConstraints.None;
        // Tracked leaves only z movement free; ragdoll frees every axis and rotation.
        tracked = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        haltActive = true;
        state = PlayerState.Pre;
    }

    void Update()
    {
        // AI control, only during the race
        if(!isPlayer && state != PlayerState.Pre && state != PlayerState.Finished)
        {
            // Halt and go phases alternate, and each new phase lasts a random 0 to 5 seconds. The
            // first halt uses the inspector's haltDuration.
            if(haltActive) {
                haltDuration -= Time.deltaTime;
                if(haltDuration < 0) {
                    haltActive = false;
                    goDuration = Random.value * 5;
                }
            } else {
                goDuration -= Time.deltaTime;
                if(goDuration < 0) {
                    haltActive = true;
                    haltDuration = Random.value * 5;
                }
            }

            // Rolled once per frame, so the rate depends on frame rate. At 60 frames a second, a
            // teleportChance of 0.01 gives about 0.6 tries a second.
            if(Random.value < teleportChance)
            {
                // Only fires when players[0] is more than minDistanceBeforeTeleport ahead in z.
                // The racer then lands closestTeleportDistance behind it, keeping its own
                // checkpoint x.
                if(course.players[0].transform.position.z - transform.position.z > minDistanceBeforeTeleport)
                {
                    Vector3 vp = transform.position;
                    vp.x = checkpointPos.x;
                    vp.z = course.players[0].transform.position.z - closestTeleportDistance;
                    transform.position = vp; // teleport to closeness of player!
                    
                    // update checkpoint if necessary
                    Vector3 ref_check = course.players[0].checkpointPos;
                    // Players[0]'s checkpoint, shifted into this lane, is adopted only if it lies
                    // behind the new position, so a later return never moves the AI forward.
                    ref_check.x = checkpointPos.x;
                    if(transform.position.z > ref_check.z)
                    {
                        checkpointPos = ref_check;
                    }
                }
            }

            // if break, always break
            if(course.IsVisionOn()) {
                // Each frame has an accuracy chance to halt. If haltDuration has already run out,
                // the halt branch above clears haltActive again next frame, so staying halted
                // needs the roll to keep succeeding.
                if(Random.value < accuracy) {
                    haltActive = true;
                }
            }
        }

        // control movement
        if(state != PlayerState.Pre && state != PlayerState.Finished && state != PlayerState.Ragdoll)
        {
            if(!haltActive && !gettingSent) {
                // let go...
                body.drag = goingDrag;
                Debug.Log("1111111111111111maxVel" + maxVel);
                Debug.Log("1111111111111111forwardForce" + forwardForce);
                // The speed cap and push are set here each frame to 10 and 6 along z, replacing
                // whatever was assigned earlier.
                maxVel = 10f;
                forwardForce = Vector3.forward * 6;
                // At the cap the force stops being added, and going drag then holds speed near it.
                if(body.velocity.magnitude < maxVel) {
                    body.AddForce(forwardForce, ForceMode.Acceleration);
                }
            }
            else {
                // slow down...
                body.drag = slowingDrag;
            }

            // update state
            if(body.velocity.magnitude < 0.01f) state = PlayerState.Stopped;
            else {
                // A racer still moving at 0.01 or more counts as Slowing while halted and Going
                // otherwise.
                if(haltActive) state = PlayerState.Slowing;
                else state = PlayerState.Going;
            }
        }

        // In any other state, MoveSpeed keeps its last value.
        if(state == PlayerState.Going || state == PlayerState.Slowing)
        {
            // set walking animation
            animator.SetFloat("MoveSpeed", body.velocity.magnitude);
        }
    }

    IEnumerator Sync()
    {
        // hard coded sync initial (synchronous) movement
        haltActive = true;
        // After the random 0 to 1 second hold, the first go phase lasts up to 8 seconds, longer
        // than the 5-second phases Update picks later.
        yield return new WaitForSeconds(Random.value * 1);
        haltActive = false;
        goDuration = Random.value * 8;
    }
}
