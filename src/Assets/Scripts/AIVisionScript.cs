/*
 * Drives an NPC's reaction to what it sees. Each frame it fans five rays forward from just above
 * its feet, and the first ray that hits an object on the witness layer or the dead-body layer sets
 * panic. That hit stops the NPC's routine and NavMeshAgent and plays a random scream and a scared
 * idle clip. While panic is set, gotoexit (and Update, for witnesses) starts the escape coroutine,
 * which after three seconds re-enables the agent and sends it to the exit. Separately, playerinfov
 * keeps the public CanSeePlayer and distancetoplayer values current. Update must set
 * raycastposition and the ray directions before the panic checks read them, and once panic is true
 * no further rays are cast.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using Random = UnityEngine.Random;

/// <summary>
/// Expects routine, NavMeshAgent, AudioSource and Animation components on the same GameObject, and
/// a player Transform carrying Movement and inventory. Awake fetches all of them and changes the
/// agent's settings at once, so the agent and player must exist before the first frame.
/// </summary>
public class AIVisionScript : MonoBehaviour
{
    public GameObject scaredface;
    public GameObject normalface;
    public Transform player;
    /// <summary>
    /// Length of each of the five panic rays and of their scene-view debug lines.
    /// </summary>
    public float fovlimit;
    public float FovRange;
    /// <summary>
    /// Destination given to the agent by escape.
    /// </summary>
    public Transform exit;

    /// <summary>
    /// These are compared directly against the hit object's gameObject.layer, so they are plain
    /// layer indices, not LayerMask bit values.
    /// </summary>
    public int witnesslayernumber;
    public int deadbodylayernumber;
    public int Playerlayernumber;

    /// <summary>
    /// Set by the first ray that hits a dead-body-layer object; together with panic it makes
    /// gotoexit start the escape.
    /// </summary>
    [HideInInspector]
    public bool founddeadbody;
    /// <summary>
    /// Set when a ray hits a witness-layer object. While the agent is off, Update turns the NPC
    /// toward the player, and while the player's Movement is enabled it starts escape.
    /// </summary>
    [HideInInspector]
    public bool witness;
    /// <summary>
    /// Latches true on the first detection and is never cleared in this class. It stops further
    /// raycasting and switches panicalert to its sprint-animation branch.
    /// </summary>
    [HideInInspector]
    public bool panic;
    [HideInInspector]
    public bool CanSeePlayer;

    /// <summary>
    /// World distance to the player, written twice per Update. playerinfov runs before the first
    /// write of the frame, so it reads the previous frame's value.
    /// </summary>
    [HideInInspector]
    public float distancetoplayer;

    private AudioSource audioorigin;
    /// <summary>
    /// Shared by all five panic raycasts; each cast overwrites it, so it only holds the hit of the
    /// ray cast most recently.
    /// </summary>
    private RaycastHit rayhit;
    public screams screams;
    private Vector3 raycastposition;

    private Vector3 ray1transformforward;
    private Vector3 ray2transformforward;
    private Vector3 ray3transformforward;
    private Vector3 ray4transformforward;

    private Quaternion rayr;
    private Quaternion rayr2;
    private Quaternion rayr3;
    private Quaternion rayr4;

    /// <summary>
    /// Index into screams.screamsaudioclips, chosen by randomscreams just before each scream.
    /// </summary>
    private int randomscream;

    private NavMeshAgent navigation;
    private routine myroutine;
    private Animation animationcom;
    private Movement playerscript;
    private inventory inventory;

    void Awake()
    {
        myroutine = GetComponent<routine>();
        navigation = GetComponent<NavMeshAgent>();
        // The huge acceleration makes the agent reach its set speed almost at once, and the high
        // angular speed lets it turn nearly instantly once escape re-enables it.
        navigation.acceleration = 1e+13f;
        navigation.angularSpeed = 1000;
        audioorigin = GetComponent<AudioSource>();
        animationcom = GetComponent<Animation>();
        playerscript = player.GetComponent<Movement>();
        inventory = player.GetComponent<inventory>();
    }

    private void Start()
    {
        // witness starts false, so the witness branch of Update stays idle until a ray detects
        // something.
        witness = false;
    }


    private void Update()
    {

        // Rays start 0.1 units above the pivot. This is computed first because raycastassignvalues
        // and the panic checks both read it.
        raycastposition = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        raycastassignvalues();
        // gotoexit runs before panicalert, so a detection made this frame starts escape only on
        // the next frame's call.
        gotoexit();
        panicalert();
        playerinfov();
        distancetoplayer = Vector3.Distance(transform.position, player.position);
        if (witness)
        {
            // The NPC keeps facing the player only while its agent is off (during the scared
            // idle). Y is taken from its own position, so LookAt only turns it around the vertical
            // axis and never tilts it.
            if (!navigation.enabled)
            {
                Vector3 targetVector = new Vector3(player.position.x, transform.position.y, player.position.z);
                transform.LookAt(targetVector);
            }

            // StartCoroutine launches a fresh escape on each frame this holds, and each one ends
            // three seconds later with the same agent settings.
            if (playerscript.enabled)
            {
                StartCoroutine(escape());
            }
        }

        distancetoplayer = Vector3.Distance(transform.position, player.position);

    }


    /// <summary>
    /// Rebuilds the four side directions from the current facing each frame. The rotations turn
    /// forward by +10, -10, +20 and -20 degrees about Y, giving a five-ray fan 40 degrees wide. The
    /// debug rays draw the fan in the scene view, with the centre green and the sides red.
    /// </summary>
    private void raycastassignvalues()
    {
        rayr = Quaternion.Euler(0, 10, 0);
        rayr2 = Quaternion.Euler(0, -10, 0);
        rayr3 = Quaternion.Euler(0, 20, 0);
        rayr4 = Quaternion.Euler(0, -20, 0);

        ray1transformforward = rayr * transform.forward;
        ray2transformforward = rayr2 * transform.forward;
        ray3transformforward = rayr3 * transform.forward;
        ray4transformforward = rayr4 * transform.forward;


        Debug.DrawRay(raycastposition, transform.forward * fovlimit, Color.green);
        Debug.DrawRay(raycastposition, ray1transformforward * fovlimit, Color.red);
        Debug.DrawRay(raycastposition, ray2transformforward * fovlimit, Color.red);
        Debug.DrawRay(raycastposition, ray3transformforward * fovlimit, Color.red);
        Debug.DrawRay(raycastposition, ray4transformforward * fovlimit, Color.red);
    }
    /// <summary>
    /// Once panicked, it only switches to the sprint clip when the agent runs at speed 3 or more,
    /// which escape's 3.5 satisfies. Otherwise it tries the rays in the order centre, +10, -10,
    /// +20, -20 and stops at the first one that triggers panic, so the later rays are not cast that
    /// frame.
    /// </summary>
    private void panicalert()
    {
        if (panic)
        {
            if (navigation.enabled == true)
            {
                if (navigation.speed >= 3)
                {
                    animationcom.Play("f02_newSprint_00");
                }
            }
            
        }
        else
        {

          if (returnhit1layerpanic() == true) return;
          else if (returnhit2layerpanic() == true) return;
          else if (returnhit3layerpanic() == true) return;
          else if (returnhit4layerpanic() == true) return;
          else if (returnhit5layerpanic() == true) return;
        }
    }
    /// <summary>
    /// Casts the centre ray and reacts to a witness-layer or a dead-body-layer hit; the return
    /// value is panic, which is true when either matched. Only this ray swaps the normal face for
    /// the scared face. The panic guard means a panicked NPC casts nothing and screams no more.
    /// </summary>
    private bool returnhit1layerpanic()
    {
        if (panic == false)
        if (Physics.Raycast(raycastposition, transform.forward, out rayhit, fovlimit))
        {
            if (rayhit.transform.gameObject.layer == witnesslayernumber)
            {
                normalface.SetActive(false);
                scaredface.SetActive(true);
                myroutine.enabled = false;
                navigation.enabled = false;
                witness = true;
                panic = true;

                randomscreams();
                audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                animationcom.Play("f02_scaredIdle_00");
            }

                    if (rayhit.transform.gameObject.layer == deadbodylayernumber)
                    {
                        myroutine.enabled = false;
                        navigation.enabled = false;
                        founddeadbody = true;
                        panic = true;
                        // The NPC turns toward the body at its own height, so it rotates only
                        // around Y.
                        Vector3 targetVector = new Vector3(rayhit.transform.position.x, transform.position.y, rayhit.transform.position.z);
                        transform.LookAt(targetVector);

                        randomscreams();
                        audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                        animationcom.Play("f02_scaredIdle_00");
                    }
        }
        return panic;
    }
    /// <summary>
    /// Same checks as the centre ray, but along the ray turned +10 degrees and without the face
    /// swap.
    /// </summary>
    private bool returnhit2layerpanic()
    {
        if (panic == false)
        if (Physics.Raycast(raycastposition, ray1transformforward, out rayhit, fovlimit))
        {
            if (rayhit.transform.gameObject.layer == witnesslayernumber)
            {
                myroutine.enabled = false;
                navigation.enabled = false;
                witness = true;
                panic = true;

                randomscreams();
                audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                animationcom.Play("f02_scaredIdle_00");
            }

                    if (rayhit.transform.gameObject.layer == deadbodylayernumber)
                    {
                        myroutine.enabled = false;
                        navigation.enabled = false;
                        founddeadbody = true;
                        panic = true;

                        randomscreams();
                        audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                        Vector3 targetVector = new Vector3(rayhit.transform.position.x, transform.position.y, rayhit.transform.position.z);
                        transform.LookAt(targetVector);
                        animationcom.Play("f02_scaredIdle_00");
                    }
        }
        return panic;
    }
    /// <summary>
    /// Same checks along the ray turned -10 degrees.
    /// </summary>
    private bool returnhit3layerpanic()
    {
        if (panic == false)
        if (Physics.Raycast(raycastposition, ray2transformforward, out rayhit, fovlimit))
        {
            if (rayhit.transform.gameObject.layer == witnesslayernumber)
            {
                myroutine.enabled = false;
                navigation.enabled = false;
                witness = true;
                panic = true;

                randomscreams();
                audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                animationcom.Play("f02_scaredIdle_00");
            }

                    if (rayhit.transform.gameObject.layer == deadbodylayernumber)
                    {
                        myroutine.enabled = false;
                        navigation.enabled = false;
                        founddeadbody = true;
                        panic = true;

                        randomscreams();
                        audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                        Vector3 targetVector = new Vector3(rayhit.transform.position.x, transform.position.y, rayhit.transform.position.z);
                        transform.LookAt(targetVector);
                        animationcom.Play("f02_scaredIdle_00");
                    }
        }
        return panic;
    }
    /// <summary>
    /// Same checks along the ray turned +20 degrees.
    /// </summary>
    private bool returnhit4layerpanic()
    {
        if (panic == false)
        if (Physics.Raycast(raycastposition, ray3transformforward, out rayhit, fovlimit))
        {
            if (rayhit.transform.gameObject.layer == witnesslayernumber)
            {
                myroutine.enabled = false;
                navigation.enabled = false;
                witness = true;
                panic = true;

                randomscreams();
                audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                animationcom.Play("f02_scaredIdle_00");
            }

                    if (rayhit.transform.gameObject.layer == deadbodylayernumber)
                    {
                        myroutine.enabled = false;
                        navigation.enabled = false;
                        founddeadbody = true;
                        panic = true;

                        randomscreams();
                        audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                        Vector3 targetVector = new Vector3(rayhit.transform.position.x, transform.position.y, rayhit.transform.position.z);
                        transform.LookAt(targetVector);
                        animationcom.Play("f02_scaredIdle_00");
                    }
        }
        return panic;
    }
    /// <summary>
    /// Same checks along the ray turned -20 degrees.
    /// </summary>
    private bool returnhit5layerpanic()
    {
        if (panic == false)
        if (Physics.Raycast(raycastposition, ray4transformforward, out rayhit, fovlimit))
        {
            if (rayhit.transform.gameObject.layer == witnesslayernumber)
            {
                myroutine.enabled = false;
                navigation.enabled = false;
                witness = true;
                panic = true;

                randomscreams();
                audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                animationcom.Play("f02_scaredIdle_00");
            }

                    if (rayhit.transform.gameObject.layer == deadbodylayernumber)
                    {
                        myroutine.enabled = false;
                        navigation.enabled = false;
                        founddeadbody = true;
                        panic = true;

                        randomscreams();
                        audioorigin.PlayOneShot(screams.screamsaudioclips[randomscream]);
                        Vector3 targetVector = new Vector3(rayhit.transform.position.x, transform.position.y, rayhit.transform.position.z);
                        transform.LookAt(targetVector);
                        animationcom.Play("f02_scaredIdle_00");
                    }
        }
        return panic;
    }

    private void randomscreams()
    {
        // Random.Range with integer bounds excludes the upper bound, so randomscream is 0 to 9 and
        // screamsaudioclips needs at least ten clips.
        randomscream = Random.Range(0, 10);
    }

    /// <summary>
    /// Starts escape in two cases: the NPC panicked as a witness while the player's Movement script
    /// is enabled, or it panicked on a dead body, whatever the player's state. This runs every
    /// frame, so each qualifying frame adds another escape coroutine.
    /// </summary>
    private void gotoexit()
    {
        if (panic)
        {
            if (playerscript.enabled)
            {
                if (witness)
                {
                    if (playerscript.enabled)
                    {
                        StartCoroutine(escape());
                    }
                }
            }
        }
        if (panic)
        {
            if (founddeadbody)
                StartCoroutine(escape());
        }
    }

    private IEnumerator ReactionTime()
    {
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Sets CanSeePlayer by casting from the NPC's pivot toward the player, limited to the exact
    /// distance between them. It becomes true only when the first thing hit is on the player layer
    /// and the x of the NPC's offset from the player is at most 0.2. Outside the fixed range it is
    /// false.
    /// </summary>
    private void playerinfov()
    {
        Vector3 targetDir = transform.position - player.position;
        RaycastHit playerray;
        float distance = Vector3.Distance(transform.position, player.position);
        // targetDir.x is the NPC's x minus the player's x in world space. For example, an NPC at
        // x=5 with the player at x=4 gives 1, which fails the 0.2 test.
        float insidedistance = targetDir.x;


            if (distancetoplayer <= 10.03063f)
            {
                  // Draws the raycast in the scene window.
                if (CanSeePlayer)
                {
                    Debug.DrawRay(raycastposition, -targetDir.normalized * distance, Color.green);
                }
                else
                {
                    Debug.DrawRay(raycastposition, -targetDir.normalized * distance, Color.red);
                }

                // If this ray hits nothing, CanSeePlayer keeps whatever value it had from earlier
                // frames.
                if (Physics.Raycast(transform.position, -targetDir.normalized, out playerray, distance))
                {
                    // Checks to see if the raycast hits the player.
                    if(playerray.transform.gameObject.layer == Playerlayernumber && insidedistance <= 0.2f)
                    {
                        CanSeePlayer = true;
                    }
                    else
                    {
                        CanSeePlayer = false;
                    }
                }
            }
            else
            {
                CanSeePlayer = false;
            }
        }

    /// <summary>
    /// After a fixed three-second delay it re-enables the agent, sets speed 3.5 (above the sprint
    /// threshold of 3 in panicalert) and points the agent at the exit.
    /// </summary>
    private IEnumerator escape()
    {
        yield return new WaitForSeconds(3);
        navigation.enabled = true;
        navigation.speed = 3.5f;
        navigation.destination = exit.position;
    }
    
    }
