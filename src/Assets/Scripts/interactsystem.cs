/*
 * Tracks the nearest object in allweapons and drives a hold-to-pick-up prompt for it. Each frame
 * it picks the closest entry and places the prompt above it at customYposition. Within 1.3 units
 * it shows the prompt and fills its circle while the configured key is held. It does not take the
 * object itself: inventory reads fillcircle and closestweapon, moves objects between allweapons
 * and its slots, and resets the fill after a pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class interactsystem : MonoBehaviour
{
    public GameObject prefabcircle;
    /// <summary>
    /// Candidates for the prompt. inventory removes an object when it is picked up and adds it back
    /// when it is dropped.
    /// </summary>
    public List<GameObject> allweapons;

    public GameObject closestweapon;
    /// <summary>
    /// These key flags choose the label and which Movement flag fills the circle. Start checks E,
    /// then R, then F, so if several are set the label shows the last one, and each set flag
    /// changes the fill once per frame.
    /// </summary>
    public bool pressEkey;
    public bool pressRkey;
    public bool PressFkey;
    [HideInInspector]
    public Image fillcircle;
    [HideInInspector]
    public Movement movement;
    [HideInInspector]
    public string state;
    [HideInInspector]
    public string keypress;
    public float customYposition;
  
    private Text presskeytext;
    private Text statetext;

    private GameObject indicator;

    // Start is called before the first frame update
    void Start()
    {
       // Needs a Canvas in the scene. Prefab children are read by index (0 key label, 1 fill
       // image, 2 state label), using UI Text rather than TextMeshPro.
       indicator = Instantiate(prefabcircle, FindObjectOfType<Canvas>().transform);
       movement = GetComponent<Movement>();
       presskeytext = indicator.transform.GetChild(0).gameObject.GetComponentInChildren<Text>();
       statetext = indicator.transform.GetChild(2).gameObject.GetComponentInChildren<Text>();
       fillcircle = indicator.transform.GetChild(1).gameObject.GetComponentInChildren<Image>();
        fillcircle.fillAmount = 0;
        if (pressEkey == true)
            keypress = "E";
        if (pressRkey == true)
            keypress = "R";
        if (PressFkey == true)
            keypress = "F";
        state = "pick up";
    }


    // Update is called once per frame
    void Update()
    {
        // Starting at float.MaxValue guarantees the first object in a non-empty list becomes the
        // candidate, and the strict < keeps the earlier entry on a tie.
        float closestdistance = float.MaxValue;
        presskeytext.text = keypress;
        statetext.text = state;

        if (allweapons.Count != 0)
        {
       
            foreach (GameObject weapon in allweapons)
            {
                if (Vector3.Distance(weapon.transform.position, transform.position) < closestdistance)
                {
                    closestdistance = Vector3.Distance(weapon.transform.position, transform.position);
                    closestweapon = weapon;
                }
            }

        }
        else
        {
            closestweapon = null;
        }

        if (closestweapon != null)
        {
            // customYposition lifts the prompt anchor above the object's pivot before it is
            // projected to screen pixels.
            Vector3 promptposition = new Vector3(closestweapon.transform.position.x,closestweapon.transform.position.y+ customYposition,closestweapon.transform.position.z);
            indicator.transform.position = Camera.main.WorldToScreenPoint(promptposition);
        }
        if (closestweapon != null)
        {
            // Within range, a held key fills at 0.9 × 2.4 = 2.16 per second and a released key
            // drains at the same rate, with Image keeping the value within 0 to 1. Reaching 1 is
            // the pickup signal inventory waits for.
            if (Vector3.Distance(transform.position, closestweapon.transform.position) <= 1.3f)
            {
                indicator.SetActive(true);
                if (pressRkey == true)
                {
                    if (movement.pressing_R)
                    {
                        fillcircle.fillAmount += 0.9f * Time.deltaTime * 2.4f;
                    }
                    else
                    {
                        fillcircle.fillAmount -= 0.9f * Time.deltaTime * 2.4f;
                    }
                }

                if (PressFkey == true)
                {
                    if (movement.pressing_F)
                    {
                        fillcircle.fillAmount += 0.9f * Time.deltaTime * 2.4f;
                    }
                    else
                    {
                        fillcircle.fillAmount -= 0.9f * Time.deltaTime * 2.4f;
                    }
                }

                if (pressEkey == true)
                {
                    if (movement.pressing_E)
                    {
                        fillcircle.fillAmount += 0.9f * Time.deltaTime * 2.4f;
                    }
                    else
                    {
                        fillcircle.fillAmount -= 0.9f * Time.deltaTime * 2.4f;
                    }
                }
            }
            else
            {
                // Leaving range, or having no candidate, resets the fill to 0, so a pickup needs a
                // continuous hold while close.
                fillcircle.fillAmount = 0f;
                indicator.SetActive(false);
            }
        }
        else
        {
            fillcircle.fillAmount = 0f;
            indicator.SetActive(false);
        }
    }
}
