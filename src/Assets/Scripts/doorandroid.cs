/*
 * Lets the player toggle a door by holding a key near it. Each frame it measures the player's
 * distance and shows a screen-space prompt only inside a fixed radius. While Movement reports E
 * held, it fills a circle that flips the Animator's open flag on reaching full and then empties.
 * The prompt's label names the action the next toggle will perform.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class doorandroid : MonoBehaviour
{
    public float distance;
    public GameObject player;
    public GameObject prefabcircle;
    private string state;
    private string keypress;
    private GameObject indicator;
    public GameObject promptposition;
    private TMP_Text presskeytext;
    private TMP_Text statetext;
    private Image fillcircle;
    private Animator animator;
    private bool open;
    private bool usable;
    private Movement movement;

    void Awake()
    {
        movement = player.GetComponent<Movement>();
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        // Needs a Canvas in the scene. The prefab's children are read by index: 0 holds the key
        // label, 1 the fill image and 2 the state label.
        indicator = Instantiate(prefabcircle, FindObjectOfType<Canvas>().transform);
        presskeytext = indicator.transform.GetChild(0).gameObject.GetComponentInChildren<TMP_Text>();
        statetext = indicator.transform.GetChild(2).gameObject.GetComponentInChildren<TMP_Text>();
        fillcircle = indicator.transform.GetChild(1).gameObject.GetComponentInChildren<Image>();
        keypress = "E";
        presskeytext.text = keypress;
        state = "open";
        statetext.text = state;
        fillcircle.fillAmount = 0;


    }

    // Update is called once per frame
    void Update()
    {

        // These are applied before this frame's distance check, so a toggle shows on the Animator,
        // and a range change shows on the prompt, one frame later.
        animator.SetBool("open", open);
        indicator.SetActive(usable);
        returndistance();
        CanUsethisObject();
        indicator.transform.position = Camera.main.WorldToScreenPoint(promptposition.transform.position);
        if (usable)
        {
            if (movement.pressing_E)
            {
                // Fills at 0.9 × 2.4 = 2.16 per second, so a hold from empty toggles after about
                // 0.46 seconds. Image clamps fillAmount to 0–1, which is why the equality with 1
                // can be reached.
                fillcircle.fillAmount += 0.9f * Time.deltaTime * 2.4f;
                if (fillcircle.fillAmount == 1)
                {
                    if (open == true)
                    {
                        open = false;
                    }
                    else
                    {
                        open = true;
                    }
                    // Emptying after a toggle means the key must be held through another full fill
                    // to toggle back.
                    fillcircle.fillAmount = 0f;
                }
            }
            else
            {
                // Releasing drains the circle at the same rate, and the clamp stops it at 0.
                fillcircle.fillAmount -= 0.9f * Time.deltaTime * 2.4f;
            }

            if (open == true)
            {
                state = "close";
            }
            else
            {
                state = "open";
            }
            statetext.text = state;
        }
    }

    private float returndistance()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);
        return distance;
    }

    /// <summary>
    /// Reads distance as last written by returndistance, so returndistance must run first in
    /// Update.
    /// </summary>
    private bool CanUsethisObject()
    {
        if (distance <= 1.159595f)
        {
            usable = true;
        }
        else
        {
            usable = false;
        }
        return usable;
    }
}
