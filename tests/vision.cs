/*
 * Places a crime, a dead body or a weapon relative to the student and runs frames. It then checks
 * the vision flags, the face shown, line of sight to the player, and the scream and flight to the
 * exit after a panic.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class vision
{
    readonly scene s = new scene();
    NavMeshAgent agent => s.student.GetComponent<NavMeshAgent>();
    Animation animation => s.student.GetComponent<Animation>();
    AudioSource audio => s.student.GetComponent<AudioSource>();

    // Puts a thing in play, distance ahead of the student, turned by angle degrees from where it looks.
    void ahead(GameObject thing, float angle, float distance)
    {
        // Euler(0, angle, 0) turns forward about y, with positive angles toward +x. For a student
        // at the origin facing +z, angle 90 and distance 3 put the thing at (3, 0, 0).
        thing.transform.position = s.student.transform.position + Quaternion.Euler(0, angle, 0) * s.student.transform.forward * distance;
        thing.SetActive(true);
    }

    static void facing(Transform looker, Vector3 target)
    {
        // Only the horizontal direction is compared, so the looker's forward must be level. A
        // target straight above gives a zero vector and fails.
        var toward = new Vector3(target.x - looker.position.x, 0, target.z - looker.position.z).normalized;
        Assert.True(Vector3.Distance(toward, looker.forward) < 1e-3f);
    }

    void screamsandflees()
    {
        Assert.Single(audio.played);
        Assert.Contains(audio.played[0], s.vision.screams.screamsaudioclips);
        Assert.True(animation.IsPlaying("f02_scaredIdle_00"));
        Assert.False(s.student.GetComponent<routine>().enabled);
        // The agent is still off 2.8 s on and is on by 3.1 s, so flight starts about 3 s after the
        // panic.
        Engine.Run(2.8f, 0.02f);
        Assert.False(agent.enabled);
        Engine.Run(0.3f, 0.02f);
        Assert.True(agent.enabled);
        Assert.Equal(3.5f, agent.speed);
        Assert.Equal(s.vision.exit.position, agent.destination);
        Assert.True(animation.IsPlaying("f02_newSprint_00"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(10)]
    [InlineData(-10)]
    [InlineData(20)]
    [InlineData(-20)]
    public void a_witness_panics_screams_faces_the_player_and_flees_after_3_seconds(float angle)
    {
        Engine.Frame(0.02f);
        ahead(s.crime, angle, 3);
        Engine.Frame(0.02f);
        Assert.True(s.vision.panic && s.vision.witness);
        // Only a crime dead ahead shows the scared face. At 10 or 20 degrees off, the student
        // still panics but keeps the normal face.
        Assert.Equal(angle == 0, s.scaredface.activeSelf);
        Assert.Equal(angle != 0, s.normalface.activeSelf);
        s.player.transform.position = new Vector3(-2, 0, 1);
        Engine.Frame(0.02f);
        facing(s.student.transform, s.player.transform.position);
        screamsandflees();
    }

    [Fact]
    public void a_witness_does_not_flee_while_the_players_movement_is_off()
    {
        // With movement off the student still panics, yet 4 s pass without the agent starting.
        s.movement.enabled = false;
        ahead(s.crime, 0, 3);
        Engine.Run(4, 0.02f);
        Assert.True(s.vision.panic);
        Assert.False(agent.enabled);
    }

    [Fact]
    public void a_dead_body_panics_the_student_who_faces_it_screams_and_flees()
    {
        Engine.Frame(0.02f);
        ahead(s.deadbody, 20, 3);
        Engine.Frame(0.02f);
        Assert.True(s.vision.panic && s.vision.founddeadbody);
        Assert.False(s.vision.witness);
        facing(s.student.transform, s.deadbody.transform.position);
        screamsandflees();
    }

    [Fact]
    public void the_student_sees_the_player_near_with_nothing_between()
    {
        Engine.Run(0.1f, 0.02f);
        Assert.True(s.vision.CanSeePlayer);
        s.player.transform.position = new Vector3(-1, 0, 0);
        Engine.Run(0.1f, 0.02f);
        Assert.False(s.vision.CanSeePlayer);
        // The small weapon at (0, 0, 1) stands between the student and a player at the origin and
        // blocks the view.
        s.player.transform.position = new Vector3(0, 0, 0);
        s.smallweapon.transform.position = new Vector3(0, 0, 1);
        Engine.Run(0.1f, 0.02f);
        Assert.False(s.vision.CanSeePlayer);
        s.smallweapon.transform.position = new Vector3(-3, 0, 0);
        s.player.transform.position = new Vector3(0, 0, -5);
        Engine.Run(0.1f, 0.02f);
        Assert.False(s.vision.CanSeePlayer);
        s.player.transform.position = new Vector3(0, 4, 0);
        s.student.transform.position = new Vector3(0, 4, 6);
        Engine.Run(0.1f, 0.02f);
        Assert.True(s.vision.CanSeePlayer);
    }

    [Fact]
    public void nothing_on_those_layers_within_fovlimit_leaves_the_student_calm()
    {
        // The weapon is not on the watched layers, and 4.5 units lies beyond the reach that 3
        // units fell within above, so the student stays calm.
        ahead(s.smallweapon, 0, 2);
        ahead(s.crime, -10, 4.5f);
        ahead(s.deadbody, 20, 4.5f);
        Engine.Run(1, 0.02f);
        Assert.False(s.vision.panic);
        Assert.Empty(audio.played);
        Assert.True(s.student.GetComponent<routine>().enabled);
    }
}
