/*
 * Runs a fresh scene frame by frame to check the FPS text, the camera shake bound and the arm's
 * rise. Parallel runs are off because Engine's object list and clock are static.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class frames
{
    [Fact]
    public void fpscounter_shows_the_frames_of_each_second()
    {
        var s = new scene();
        // Three frames of 0.25 s leave the counter blank. The fourth frame reaches one second and
        // shows 4, and Run(1, 0.5f) makes two frames, so 2.
        Engine.Run(0.75f, 0.25f);
        Assert.Null(s.fpstext.text);
        Engine.Frame(0.25f);
        Assert.Equal("4 FPS", s.fpstext.text);
        Engine.Run(1, 0.5f);
        Assert.Equal("2 FPS", s.fpstext.text);
    }

    [Fact]
    public void camerashake_moves_within_intensity_times_deltatime_of_where_it_started()
    {
        var s = new scene();
        var start = s.camera.transform.position;
        bool moved = false;
        for (int i = 0; i < 20; i++)
        {
            Engine.Frame(0.02f);
            float away = Vector3.Distance(start, s.camera.transform.position);
            Assert.True(away <= 0.5f * 0.02f + 1e-6f);
            moved |= away > 0;
        }
        Assert.True(moved);
    }

    [Fact]
    public void creepy_arm_rises_a_tenth_a_second()
    {
        var s = new scene();
        float start = s.arm.transform.position.y;
        Engine.Run(2, 0.02f);
        Assert.Equal(start + 0.2f, s.arm.transform.position.y, 4);
    }
}
