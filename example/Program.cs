// The example: does Unity's part for the game's scene, runs its frames at 50 a second, presses the on-screen buttons
// a player would, and prints what the scripts show.
using System;
using UnityEngine;
using UnityEngine.AI;

// Runs one scripted play session on a single scene: it moves the player beside the knife, the axe
// and the door, presses and releases the on-screen F, E and slot buttons, and puts a crime before
// the student. After each step it advances the engine and prints what the game scripts left
// behind. All steps act on the same objects, so each printed line reflects every step before it.
var s = new scene();
var hand = s.player.GetComponent<Animation>();
var student = s.student.GetComponent<Animation>();
var agent = s.student.GetComponent<NavMeshAgent>();
// At 0.02 s a frame, run(1.1f) advances 55 frames.
void run(float seconds) => Engine.Run(seconds, 0.02f);
void say(string what) => Console.WriteLine($"[{Time.time,5:F2} s] {what}");
// Children 0 and 2 are the key and state texts, and child 1 is the fill circle; a hidden prompt
// prints only 'no prompt'.
string prompt(GameObject p) => p.activeSelf ? $"prompt '{scene.label(p, 0)} {scene.label(p, 2)}' at {p.transform.position}, circle {scene.fill(p):F2}" : "no prompt";
string slots() => string.Join(" | ", Array.ConvertAll(new[] { 0, 1, 2 }, i =>
    $"slot {i + 1}{(s.inventory.selectedslot == i ? "*" : "")}: {s.inventory.weapons[i]?.name ?? "-"}{(s.inventory.weaponsimages[i].enabled ? " (icon)" : "")}"));

run(1.1f);
say($"FPS counter: '{s.fpstext.text}'; the student sees the player: {s.vision.CanSeePlayer}; {prompt(s.weaponprompt)}");

// The knife lies at x = -3, 0.8 away; the axe and door steps below keep that same gap.
s.player.transform.position = new Vector3(-2.2f, 0, 0);
run(0.1f);
say($"the player walks to the knife: {prompt(s.weaponprompt)}");
s.movement.FDown();
run(0.3f);
// This reads the prompt halfway through the 0.6 s hold of F.
say($"holding F: {prompt(s.weaponprompt)}");
run(0.3f);
// Released without scene.hold's extra tenth of a second, so the next line reads the state at the
// moment of release.
s.movement.FUp();
say($"picked up: {slots()}; hand closed: {hand.IsPlaying("f02_close_hand")}");

scene.hold(s.inventory.slot2Down, s.inventory.slot2Up, 0.1f);
say($"tap on slot 2: {slots()}; knife shown: {s.smallweapon.activeSelf}; hand closed: {hand.IsPlaying("f02_close_hand")}");
s.player.transform.position = new Vector3(-4.2f, 0, 0);
scene.hold(s.movement.FDown, s.movement.FUp, 0.6f);
say($"the axe, held F: {slots()}");
scene.hold(s.inventory.slot1Down, s.inventory.Slot1Up, 0.1f);
say($"tap on slot 1: {slots()}; the axe drops: parent {s.bigweapon.transform.parent?.name ?? "none"}, kinematic {s.bigweapon.GetComponent<Rigidbody>().isKinematic}");
scene.hold(s.inventory.slot1Down, s.inventory.Slot1Up, 0.6f);
say($"slot 1 held: {slots()}; the knife drops with tag '{s.smallweapon.tag}'; weapons on the floor: {s.interactsystem.allweapons.Count}");

s.player.transform.position = new Vector3(3.2f, 0, 0);
run(0.1f);
say($"the player walks to the door: {prompt(s.doorprompt)}");
scene.hold(s.movement.EDown, s.movement.EUp, 0.5f);
say($"held E: the door is open: {s.door.GetComponent<Animator>().GetBool("open")}; {prompt(s.doorprompt)}");

// The crime lies 2 units straight ahead of the student at (0, 0, 6), who was turned toward the
// origin when the scene was built.
s.crime.transform.position = new Vector3(0, 0, 4);
s.crime.SetActive(true);
run(0.1f);
say($"a crime before the student: panic {s.vision.panic}, witness {s.vision.witness}, scared face {s.scaredface.activeSelf}, " +
    $"screamed '{s.student.GetComponent<AudioSource>().played[0].name}', scared idle {student.IsPlaying("f02_scaredIdle_00")}, routine on {s.student.GetComponent<routine>().enabled}, agent on {agent.enabled}, facing {s.student.transform.forward}");
run(3);
say($"3 s later: agent on {agent.enabled}, speed {agent.speed}, running to {agent.destination}, sprinting {student.IsPlaying("f02_newSprint_00")}");
say($"the camera shakes about (0, 1.6, -4): {s.camera.transform.position}; the creepy arm has risen to {s.arm.transform.position.y:F2}");
