/*
 * Manages three weapon slots (0–2) plus a selection value of 4 that picks none of them. Each frame
 * it derives empty from the selected slot to blend or stop the closed-hand clip, and lets
 * hideweapons show or drop weapons by selection and size. It also updates the slot icons and runs
 * two timed actions: holding a slot button drains dropweapon and drops the selected weapon at 0,
 * while a full fill on interactsystem's prompt parents its closestweapon to the hand in an empty
 * selected slot. Objects move between these arrays and interactsystem.allweapons in both
 * directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour
{

    /// <summary>
    /// One icon per slot, enabled only while that slot holds a weapon; the selected icon's alpha
    /// follows dropweapon.
    /// </summary>
    public Image[] weaponsimages = new Image[3];
    /// <summary>
    /// Slot frame images, tinted by hideweapons to mark the selection.
    /// </summary>
    public Image[] weaponsslots = new Image[3];
    /// <summary>
    /// Parallel to weapons: true while the slot holds an object.
    /// </summary>
    [HideInInspector]
    public bool[] full = new bool[3];
    [HideInInspector]
    public bool empty;
    [HideInInspector]
    public bool extraslotfull;
    /// <summary>
    /// The arrays share an index per slot. Pickup fills them together, and every drop clears
    /// weapons, actualweapondata and full for that slot.
    /// </summary>
    [HideInInspector]
    public GameObject[] weapons = new GameObject[3];
    [HideInInspector]
    public Rigidbody[] weaponsrigidbodies = new Rigidbody[3];
    [HideInInspector]
    public weapondata[] actualweapondata = new weapondata[3];
    [HideInInspector]
    public GameObject carriedstudent;
    /// <summary>
    /// 0–2 pick a slot and 4 picks none; set by the slot button handlers and reset to 0 in Start.
    /// </summary>
    [HideInInspector]
    public int selectedslot;
    public Transform hand;
    /// <summary>
    /// Hold timer for dropping: it rises toward 1 while no slot button is held and drains toward 0
    /// while one is.
    /// </summary>
    private float dropweapon;
    private bool pressingslot;

    private Animation animationcom;
    private Movement movementscript;
    private interactsystem interactsystem;
    // Start is called before the first frame update
    void Start()
    {
        animationcom = GetComponent<Animation>();
        movementscript = GetComponent<Movement>();
        interactsystem = GetComponent<interactsystem>();

        // Putting the close-hand clip on layer 2 and mixing it only into the hand's hierarchy lets
        // it overlay the hand on top of other running clips.
        animationcom["f02_close_hand"].layer = 2;
        animationcom["f02_close_hand"].AddMixingTransform(hand);

        selectedslot = 0;


    }

    // Update is called once per frame
    void Update()
    {
        // Clamped before this frame's change, so it can dip just under 0 after the subtraction
        // below, which the <= 0 test accepts.
        dropweapon = Mathf.Clamp(dropweapon, 0, 1);



        if (empty == false)
        {
            animationcom.Blend("f02_close_hand");
        }
        else
        {
            animationcom.Stop("f02_close_hand");
        }

        // Index 4 is outside the three-element arrays, so the per-slot accesses guarded by this
        // test skip it; with 4 selected the hand counts as not empty.
        if (selectedslot != 4)
        {
            if (weapons[selectedslot] == null)
            {
                empty = true;
            }
            else
            {
                empty = false;
            }
        }
        else
        {
            empty = false;
        }
        hideweapons();

        if (weapons[0] != null)
        {
            weaponsimages[0].enabled = true;
        }
        else
        {
            weaponsimages[0].enabled = false;
        }
        if (weapons[1] != null)
        {
            weaponsimages[1].enabled = true;
        }
        else
        {
            weaponsimages[1].enabled = false;
        }

        if (weapons[2] != null)
        {
            weaponsimages[2].enabled = true;
        }
        else
        {
            weaponsimages[2].enabled = false;
        }

        // At 2.16 per second, a press starting from 1 reaches 0 after about 0.46 seconds. Release
        // refills at the same rate, and the clamp caps it at 1.
        if (pressingslot == true)
        {
            dropweapon -= 0.9f * Time.deltaTime * 2.4f;
        }
        else
        {
            dropweapon += 0.9f * Time.deltaTime * 2.4f;
        }

        // The selected icon fades out as the hold progresses, showing how close the drop is.
        if (selectedslot != 4)
            weaponsimages[selectedslot].color = new Color(1, 1, 1, dropweapon);

        if (selectedslot != 4)
        {
            extraslotfull = false;
            carriedstudent = null;
        }

        // Dropping restores physics to the object, tags it pickable, detaches it from the hand and
        // returns it to interactsystem as a candidate. While the button stays held, dropweapon
        // remains at or below 0, but the slot is already null so nothing repeats.
        if (dropweapon <= 0)
        {
            if (movementscript.enabled == true)
            {
                if (weapons[selectedslot] != null)
                {
                    actualweapondata[selectedslot] = null;
                    weaponsrigidbodies[selectedslot].isKinematic = false;
                    full[selectedslot] = false;
                    weapons[selectedslot].tag = "pickable";
                    weapons[selectedslot].transform.SetParent(null);
                    interactsystem.allweapons.Add(weapons[selectedslot]);
                    weapons[selectedslot] = null;
                }
            }
        }

        // interactsystem resets its fill to 0 whenever no candidate is in range, so a full fill
        // means closestweapon names the object to take. A kinematic rigidbody and the hand as
        // parent keep the object with the hand. Removing it from allweapons and zeroing the fill
        // stop the same object from being taken again next frame.
        if (selectedslot != 4 && weapons[selectedslot] == null && interactsystem.fillcircle.fillAmount == 1)
        {
            weapons[selectedslot] = interactsystem.closestweapon;
            actualweapondata[selectedslot] = weapons[selectedslot].GetComponent<weapondata>();
            weaponsrigidbodies[selectedslot] = weapons[selectedslot].GetComponent<Rigidbody>();
            weaponsrigidbodies[selectedslot].isKinematic = true;
            full[selectedslot] = true;
            weapons[selectedslot].transform.SetParent(hand);
            interactsystem.allweapons.Remove(weapons[selectedslot]);
            interactsystem.fillcircle.fillAmount = 0f;
        }
    }

    /// <summary>
    /// Runs only while Movement is enabled. It tints the selected slot frame grey and the others
    /// white, activates the selected slot's weapon if it is small, hides small weapons in the other
    /// slots and drops non-small ones there. A large weapon therefore stays held only while its
    /// slot is selected, and one in the selected slot is left as it is.
    /// </summary>
    private void hideweapons()
    {
        if (movementscript.enabled == true)
        {
            switch (selectedslot)
            {
                case 0:
                    weaponsslots[0].color = new Color(0.5377358f, 0.5377358f, 0.5377358f, 1f);
                    weaponsslots[1].color = Color.white;
                    weaponsslots[2].color = Color.white;
                    if (weapons[0] != null)
                    {
                        if (actualweapondata[0].smallweapon == true)
                        {
                            weapons[0].SetActive(true);
                        }
                    }
                    if (weapons[1] != null)
                    {
                        if (actualweapondata[1].smallweapon == true)
                        {
                            weapons[1].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[1].isKinematic = false;
                            actualweapondata[1] = null;
                            full[1] = false;
                            interactsystem.allweapons.Add(weapons[1]);
                            weapons[1].transform.SetParent(null);
                            weapons[1] = null;
                        }
                    }
                    if (weapons[2] != null)
                    {
                        if (actualweapondata[2].smallweapon == true)
                        {
                            weapons[2].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[2].isKinematic = false;
                            actualweapondata[2] = null;
                            interactsystem.allweapons.Add(weapons[2]);
                            full[2] = false;
                            weapons[2].transform.SetParent(null);
                            weapons[2] = null;
                        }
                    }
                    break;
                case 1:
                    weaponsslots[0].color = Color.white;
                    weaponsslots[1].color = new Color(0.5377358f, 0.5377358f, 0.5377358f, 1f);
                    weaponsslots[2].color = Color.white;
                    if (weapons[0] != null)
                    {
                        if (actualweapondata[0].smallweapon == true)
                        {
                            weapons[0].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[0].isKinematic = false;
                            actualweapondata[0] = null;
                            interactsystem.allweapons.Add(weapons[0]);
                            full[0] = false;
                            weapons[0].transform.SetParent(null);
                            weapons[0] = null;
                        }
                    }
                    if (weapons[1] != null)
                    {
                        if (actualweapondata[1].smallweapon == true)
                        {
                            weapons[1].SetActive(true);
                        }
                    }
                    if (weapons[2] != null)
                    {
                        if (actualweapondata[2].smallweapon == true)
                        {
                            weapons[2].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[2].isKinematic = false;
                            actualweapondata[2] = null;
                            interactsystem.allweapons.Add(weapons[2]);
                            full[2] = false;
                            weapons[2].transform.SetParent(null);
                            weapons[2] = null;
                        }
                    }
                    break;
                case 2:
                    weaponsslots[0].color = Color.white;
                    weaponsslots[1].color = Color.white;
                    weaponsslots[2].color = new Color(0.5377358f, 0.5377358f, 0.5377358f, 1f);

                    if (weapons[0] != null)
                    {
                        if (actualweapondata[0].smallweapon == true)
                        {
                            weapons[0].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[0].isKinematic = false;
                            actualweapondata[0] = null;
                            interactsystem.allweapons.Add(weapons[0]);
                            full[0] = false;
                            weapons[0].transform.SetParent(null);
                            weapons[0] = null;
                        }
                    }
                    if (weapons[1] != null)
                    {
                        if (actualweapondata[1].smallweapon == true)
                        {
                            weapons[1].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[1].isKinematic = false;
                            actualweapondata[1] = null;
                            interactsystem.allweapons.Add(weapons[1]);
                            full[1] = false;
                            weapons[1].transform.SetParent(null);
                            weapons[1] = null;
                        }
                    }
                    if (weapons[2] != null)
                    {
                        if (actualweapondata[2].smallweapon == true)
                        {
                            weapons[2].SetActive(true);
                        }
                    }
                    break;  
                // With no slot selected, slots 0 and 1 are handled like unselected slots. Slot 2's
                // small weapon is activated, and a large one in slot 2 is dropped.
                case 4:
                    weaponsslots[0].color = Color.white;
                    weaponsslots[1].color = Color.white;
                    weaponsslots[2].color = Color.white;
                    if (weapons[0] != null)
                    {
                        if (actualweapondata[0].smallweapon == true)
                        {
                            weapons[0].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[0].isKinematic = false;
                            actualweapondata[0] = null;
                            interactsystem.allweapons.Add(weapons[0]);
                            full[0] = false;
                            weapons[0].transform.SetParent(null);
                            weapons[0] = null;
                        }
                    }
                    if (weapons[1] != null)
                    {
                        if (actualweapondata[1].smallweapon == true)
                        {
                            weapons[1].SetActive(false);
                        }
                        else
                        {
                            weaponsrigidbodies[1].isKinematic = false;
                            actualweapondata[1] = null;
                            interactsystem.allweapons.Add(weapons[1]);
                            full[1] = false;
                            weapons[1].transform.SetParent(null);
                            weapons[1] = null;
                        }
                    }
                    if (weapons[2] != null)
                    {
                        if (actualweapondata[2].smallweapon == true)
                        {
                            weapons[2].SetActive(true);
                        }
                        else
                        {
                            weaponsrigidbodies[2].isKinematic = false;
                            actualweapondata[2] = null;
                            interactsystem.allweapons.Add(weapons[2]);
                            full[2] = false;
                            weapons[2].transform.SetParent(null);
                            weapons[2] = null;
                        }
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// Each Down handler selects its slot and starts the drop hold, and each Up handler ends the
    /// hold; none of them sets 4.
    /// </summary>
    public void slot1Down()
    {
        selectedslot = 0;
        pressingslot = true;
    }

    public void Slot1Up()
    {
        pressingslot = false;
    }

    public void slot2Down()
    {
        selectedslot = 1;
        pressingslot = true;
    }
    public void slot2Up()
    {
        pressingslot = false;
    }
    public void slot3Down()
    {
        selectedslot = 2;
        pressingslot = true;
    }
    public void slot3Up()
    {
        pressingslot = false;
    }
}
