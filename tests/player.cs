/*
 * Drives a scene by calling the Movement and inventory press and release methods directly and
 * running frames. It then checks the door and weapon prompts and their fill circles, and how
 * weapons go into slots, show, hide and drop. xUnit makes a new instance per test, so the readonly
 * field gives each test its own scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class player
{
    readonly scene s = new scene();
    /// <summary>
    /// Frame colour of the selected slot; the other frames stay white.
    /// </summary>
    static readonly Color grey = new Color(0.5377358f, 0.5377358f, 0.5377358f, 1f);

    /// <summary>
    /// Stands the player one unit along +z from the weapon and holds F for 0.6 s, longer than the
    /// 0.5 s that toggles the door below.
    /// </summary>
    void pick(GameObject weapon)
    {
        s.player.transform.position = weapon.transform.position + new Vector3(0, 0, 1);
        scene.hold(s.movement.FDown, s.movement.FUp, 0.6f);
    }

    [Fact]
    public void holding_e_by_the_door_fills_the_circle_and_toggles_the_door()
    {
        var animator = s.door.GetComponent<Animator>();
        // At z 1.2 the player is out of reach, so even with E held the prompt stays hidden and the
        // fill stays 0. At z 1.1 the player is in reach.
        s.player.transform.position = new Vector3(4, 0, 1.2f);
        s.movement.EDown();
        Engine.Run(0.2f, 0.02f);
        Assert.False(s.doorprompt.activeSelf);
        Assert.Equal(0, scene.fill(s.doorprompt));
        s.player.transform.position = new Vector3(4, 0, 1.1f);
        Engine.Run(0.2f, 0.02f);
        Assert.True(s.doorprompt.activeSelf);
        Assert.InRange(scene.fill(s.doorprompt), 0.3f, 0.5f);
        // 0.2 s plus 0.3 s of holding toggles the door. Holding on starts a new fill, hence the
        // small non-zero range.
        Engine.Run(0.3f, 0.02f);
        Assert.True(animator.GetBool("open"));
        Assert.Equal("close", scene.label(s.doorprompt, 2));
        Assert.InRange(scene.fill(s.doorprompt), 0.01f, 0.3f);
        // Letting go of E empties the door circle within 0.1 s, unlike the weapon circle, which
        // drains gradually.
        s.movement.EUp();
        Engine.Run(0.1f, 0.02f);
        Assert.Equal(0, scene.fill(s.doorprompt));
        scene.hold(s.movement.EDown, s.movement.EUp, 0.5f);
        Assert.False(animator.GetBool("open"));
        Assert.Equal("open", scene.label(s.doorprompt, 2));
    }

    [Fact]
    public void the_weapon_prompt_stands_over_the_closest_weapon_and_fills_while_its_key_is_held()
    {
        s.player.transform.position = new Vector3(-3, 0, 1.4f);
        Engine.Run(0.1f, 0.02f);
        Assert.Same(s.smallweapon, s.interactsystem.closestweapon);
        Assert.False(s.weaponprompt.activeSelf);
        Assert.Equal("F", scene.label(s.weaponprompt, 0));
        Assert.Equal("pick up", scene.label(s.weaponprompt, 2));
        Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(-3, 0.5f, 0)), s.weaponprompt.transform.position);
        s.player.transform.position = new Vector3(-3, 0, 1.2f);
        s.movement.EDown();
        Engine.Run(0.2f, 0.02f);
        Assert.True(s.weaponprompt.activeSelf);
        Assert.Equal(0, scene.fill(s.weaponprompt));
        s.movement.FDown();
        Engine.Run(0.2f, 0.02f);
        float filled = scene.fill(s.weaponprompt);
        Assert.InRange(filled, 0.3f, 0.5f);
        // After 0.1 s without F, the fill has dropped by more than 0.1 but not yet to zero.
        s.movement.FUp();
        Engine.Run(0.1f, 0.02f);
        Assert.InRange(scene.fill(s.weaponprompt), 0.01f, filled - 0.1f);
        // Stepping back out to z 1.4 clears the fill within one frame, even though F is held and E
        // has stayed down since EDown.
        s.movement.FDown();
        s.player.transform.position = new Vector3(-3, 0, 1.4f);
        Engine.Frame(0.02f);
        Assert.Equal(0, scene.fill(s.weaponprompt));
        s.player.transform.position = new Vector3(-3, 0, 1.2f);
        s.interactsystem.allweapons.Clear();
        Engine.Run(0.1f, 0.02f);
        Assert.Null(s.interactsystem.closestweapon);
        Assert.False(s.weaponprompt.activeSelf);
        Assert.Equal(0, scene.fill(s.weaponprompt));
    }

    [Fact]
    public void a_full_circle_puts_the_closest_weapon_into_the_selected_empty_slot()
    {
        // One frame first gives every active script its Awake and Start, as Engine.Frame does,
        // before the slot button is pressed.
        Engine.Frame(0.02f);
        scene.hold(s.inventory.slot2Down, s.inventory.slot2Up, 0.1f);
        pick(s.smallweapon);
        Assert.Same(s.smallweapon, s.inventory.weapons[1]);
        Assert.Same(s.smallweapon.GetComponent<weapondata>(), s.inventory.actualweapondata[1]);
        Assert.True(s.inventory.weaponsrigidbodies[1].isKinematic);
        Assert.True(s.inventory.full[1]);
        Assert.Same(s.hand.transform, s.smallweapon.transform.parent);
        Assert.DoesNotContain(s.smallweapon, s.interactsystem.allweapons);
        Assert.InRange(s.interactsystem.fillcircle.fillAmount, 0, 0.5f);
        // Slot 2, index 1, is full, so the big weapon is not taken and stays in allweapons.
        pick(s.bigweapon);
        Assert.Same(s.smallweapon, s.inventory.weapons[1]);
        Assert.Contains(s.bigweapon, s.interactsystem.allweapons);
    }

    [Fact]
    public void slot_buttons_select_show_small_weapons_and_drop_big_ones_left_behind()
    {
        var animation = s.player.GetComponent<Animation>();
        Image[] icons = s.inventory.weaponsimages, frames = s.inventory.weaponsslots;
        pick(s.smallweapon);
        scene.hold(s.inventory.slot2Down, s.inventory.slot2Up, 0.1f);
        pick(s.bigweapon);
        // Only the selected slot 2 is grey, and icons show for the two filled slots. The small
        // weapon in unselected slot 1 is hidden while the hand closes on the big one.
        Assert.Equal(new[] { Color.white, grey, Color.white }, Array.ConvertAll(frames, f => f.color));
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(icons, i => i.enabled));
        Assert.False(s.smallweapon.activeSelf);
        Assert.True(animation.IsPlaying("f02_close_hand"));
        // Switching to slot 1 drops the big weapon: it is unparented, its physics is back on, it
        // is pickable again and its icon is off.
        scene.hold(s.inventory.slot1Down, s.inventory.Slot1Up, 0.1f);
        Assert.Equal(grey, frames[0].color);
        Assert.True(s.smallweapon.activeSelf);
        Assert.Null(s.inventory.weapons[1]);
        Assert.Null(s.bigweapon.transform.parent);
        Assert.False(s.bigweapon.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains(s.bigweapon, s.interactsystem.allweapons);
        Assert.False(icons[1].enabled);
        scene.hold(s.inventory.slot3Down, s.inventory.slot3Up, 0.1f);
        Assert.False(s.smallweapon.activeSelf);
        Assert.False(animation.IsPlaying("f02_close_hand"));
    }

    [Fact]
    public void holding_a_slot_button_fades_its_icon_and_drops_its_weapon_a_tap_only_selects()
    {
        pick(s.smallweapon);
        scene.hold(s.inventory.slot1Down, s.inventory.Slot1Up, 0.1f);
        Assert.Same(s.smallweapon, s.inventory.weapons[0]);
        s.inventory.slot1Down();
        Engine.Run(0.3f, 0.02f);
        Assert.InRange(s.inventory.weaponsimages[0].color.a, 0.1f, 0.5f);
        Assert.Same(s.smallweapon, s.inventory.weapons[0]);
        // The button is still down from slot1Down, so this runs 0.3 s more and then releases. The
        // 0.6 s held in all drops the weapon, after the icon's alpha had faded to between 0.1 and
        // 0.5 at 0.3 s.
        scene.hold(() => { }, s.inventory.Slot1Up, 0.3f);
        Assert.Null(s.inventory.weapons[0]);
        Assert.False(s.inventory.full[0]);
        Assert.False(s.smallweapon.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("pickable", s.smallweapon.tag);
        Assert.Null(s.smallweapon.transform.parent);
        Assert.Contains(s.smallweapon, s.interactsystem.allweapons);
    }
}
