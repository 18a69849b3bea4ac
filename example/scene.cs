// The game's scene, built in code as Unity would load it: every script on its object, its fields set as in the editor.
// The example runs it; the tests build on it too.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class scene
{
    /// <summary>
    /// The same numbers go on the player, crime and dead body objects below and into the vision
    /// script's three layer fields, so changing only one side breaks the match.
    /// </summary>
    public const int playerlayer = 6, witnesslayer = 7, deadbodylayer = 8;

    public GameObject camera, canvas, player, hand, smallweapon, bigweapon, student, normalface, scaredface, crime, deadbody, door, arm;
    public TextMeshProUGUI fpstext;
    public Movement movement;
    public interactsystem interactsystem;
    public inventory inventory;
    public AIVisionScript vision;

    // interactsystem and doorandroid instantiate their prompts under the canvas in Start, after the FPS text and the three slots.
    public GameObject weaponprompt => canvas.transform.GetChild(4).gameObject;
    /// <summary>
    /// Canvas children 0 to 3 are the FPS text and slots 1 to 3 made in the constructor, so index 5
    /// exists only after both Starts have run.
    /// </summary>
    public GameObject doorprompt => canvas.transform.GetChild(5).gameObject;

    /// <summary>
    /// Order matters wherever one object refers to another: the canvas comes before the slots
    /// parented to it, and interactsystem's list before the weapons that join it.
    /// </summary>
    public scene()
    {
        Engine.Clear();
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 1.6f, -4);
        camera.AddComponent<Camera>();
        camera.AddComponent<camerashake>().cameraintensity = 0.5f;

        canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        fpstext = child(canvas, "FPS").AddComponent<TextMeshProUGUI>();
        canvas.AddComponent<FpsCounter>().FpsText = fpstext;

        player = new GameObject("Player") { layer = playerlayer };
        player.AddComponent<SphereCollider>().radius = 0.3f;
        player.AddComponent<Animation>();
        hand = child(player, "hand");
        movement = player.AddComponent<Movement>();
        interactsystem = player.AddComponent<interactsystem>();
        // The weapon prompt uses Text and the door prompt uses TextMeshProUGUI; label reads
        // either.
        interactsystem.prefabcircle = prompt<Text>("weapon prompt");
        interactsystem.PressFkey = true;
        interactsystem.customYposition = 0.5f;
        // This list must exist before weapon() runs below, since each weapon adds itself to it.
        interactsystem.allweapons = new List<GameObject>();
        inventory = player.AddComponent<inventory>();
        inventory.hand = hand.transform;
        for (int i = 0; i < 3; i++)
        {
            inventory.weaponsslots[i] = child(canvas, "slot " + (i + 1)).AddComponent<Image>();
            inventory.weaponsimages[i] = child(inventory.weaponsslots[i].gameObject, "icon").AddComponent<Image>();
        }
        // The knife is small and the axe is not; with the player at the origin, they lie 3 and 5
        // units along -x.
        smallweapon = weapon("knife", true, new Vector3(-3, 0, 0));
        bigweapon = weapon("axe", false, new Vector3(-5, 0, 0));

        student = new GameObject("Student");
        student.transform.position = new Vector3(0, 0, 6);
        // The player is still at the origin, so the student at (0, 0, 6) turns to face (0, 0, -1).
        student.transform.LookAt(player.transform.position);
        normalface = child(student, "normal face");
        scaredface = child(student, "scared face");
        // Only the normal face shows at the start.
        scaredface.SetActive(false);
        student.AddComponent<routine>();
        student.AddComponent<NavMeshAgent>();
        student.AddComponent<AudioSource>();
        student.AddComponent<Animation>();
        vision = student.AddComponent<AIVisionScript>();
        vision.scaredface = scaredface;
        vision.normalface = normalface;
        vision.player = player.transform;
        vision.fovlimit = 4;
        vision.exit = new GameObject("Exit").transform;
        vision.exit.position = new Vector3(10, 0, 10);
        vision.Playerlayernumber = playerlayer;
        vision.witnesslayernumber = witnesslayer;
        vision.deadbodylayernumber = deadbodylayer;
        vision.screams = ScriptableObject.CreateInstance<screams>();
        // Fills all ten entries of the array the screams asset creates, naming each clip by its
        // index.
        for (int i = 0; i < 10; i++)
            vision.screams.screamsaudioclips[i] = new AudioClip { name = "scream " + i };
        // Both start inactive, and the raycast skips inactive objects, so neither can be hit until
        // it is activated.
        crime = body("crime", witnesslayer);
        deadbody = body("dead body", deadbodylayer);

        door = new GameObject("Door");
        door.transform.position = new Vector3(4, 0, 0);
        door.AddComponent<Animator>();
        var doorscript = door.AddComponent<doorandroid>();
        doorscript.player = player;
        doorscript.prefabcircle = prompt<TextMeshProUGUI>("door prompt");
        doorscript.promptposition = child(door, "prompt position");
        // Moved after child() placed it at the door, to 1.5 units above it.
        doorscript.promptposition.transform.position = new Vector3(4, 1.5f, 0);

        arm = new GameObject("Creepy arm");
        arm.transform.position = new Vector3(2, -1, 8);
        arm.AddComponent<CreepyArmScript>();
    }

    /// <summary>
    /// Copies the parent's position before parenting, so each child starts where its parent is, as
    /// the prompt position does at the door.
    /// </summary>
    static GameObject child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.position = parent.transform.position;
        go.transform.SetParent(parent.transform);
        return go;
    }

    // The prompt prefab, kept out of play: key text, fill circle, state text.
    static GameObject prompt<T>(string name) where T : Component, new()
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        // label and fill read these children by index, so this order must stay.
        child(prefab, "key").AddComponent<T>();
        child(prefab, "circle").AddComponent<Image>();
        child(prefab, "state").AddComponent<T>();
        return prefab;
    }

    GameObject weapon(string name, bool small, Vector3 position)
    {
        var go = new GameObject(name) { tag = "pickable" };
        go.transform.position = position;
        go.AddComponent<weapondata>().smallweapon = small;
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().radius = 0.2f;
        // Program reports the count of this list as the weapons on the floor.
        interactsystem.allweapons.Add(go);
        return go;
    }

    // Out of play until the example or a test puts it before the student.
    static GameObject body(string name, int layer)
    {
        var go = new GameObject(name) { layer = layer };
        go.AddComponent<SphereCollider>().radius = 0.3f;
        go.SetActive(false);
        return go;
    }

    // Presses an on-screen button for that long at 50 frames a second, then lets it go for a tenth of a second.
    public static void hold(Action down, Action up, float seconds)
    {
        down();
        // For example, hold(..., 0.6f) gives 30 frames held and 5 more after release.
        Engine.Run(seconds, 0.02f);
        up();
        Engine.Run(0.1f, 0.02f);
    }

    public static string label(GameObject prompt, int index)
    {
        var part = prompt.transform.GetChild(index).gameObject;
        var text = part.GetComponent<Text>();
        // Legacy Text is tried first, then TMP_Text, which TextMeshProUGUI derives from.
        return text != null ? text.text : part.GetComponent<TMP_Text>().text;
    }

    /// <summary>
    /// Child 1 is the circle Image that prompt creates.
    /// </summary>
    public static float fill(GameObject prompt) => prompt.transform.GetChild(1).gameObject.GetComponent<Image>().fillAmount;
}
