/*
 * Loads two sample scenes through Play. One checks the order in which nested coroutines log their
 * begin and end lines. The other checks the animation states' layers, mixing, wrap mode and
 * weights, and the values shown as its sliders move.
 */
using UnityEngine;
using Xunit;

public class TestScenesTests
{
    [Fact]
    public void NestedCoroutinesEndInsideOutInOneFrame()
    {
        Play play = new Play();
        string log = play.Run("scene TestCoroutine"), frame = "";
        // Steps one frame at a time, for at most 100 frames, until a frame's log holds an end
        // line, and keeps the whole log.
        for (int i = 0; i < 100 && !frame.Contains("end!"); i++) log += frame = play.Run("frames 1");
        // All three end lines land in that one frame, innermost first.
        Assert.Equal("> frames 1\ntest3 end!\ntest2 end!\ntest1 end!\n", frame);
        string[] order = { "start test1 !", "test1 begin!", "test2 begin!", "test3 begin!", "test3 end!", "test2 end!", "test1 end!" };
        int at = -1;
        foreach (string line in order)
        {
            // Each line is searched for after the previous line's position. A missing line gives
            // -1 and fails the order check.
            int next = log.IndexOf(line + "\n", at + 1);
            Assert.True(next > at, line + " out of order in:\n" + log);
            at = next;
        }
    }

    [Fact]
    public void BeHitLayersOverTheIdleOnTheUpperBody()
    {
        Play play = new Play();
        Assert.EndsWith("0.55\n", play.Run("scene TestAnimation"));
        Assert.Equal("-1", play.Get("TestAnimation.addState.layer"));
        Assert.Equal("10", play.Get("TestAnimation.normalState.layer"));
        Assert.Equal("[UpHalfBody]", play.Get("TestAnimation.normalState.mixingTransforms"));
        Assert.Equal("True", play.Get("TestAnimation.addState.enabled"));
        Assert.Equal("Loop", play.Get("TestAnimation.normalState.wrapMode"));
        // Moving slider 0 to 0.8 shows 0.8 after one frame, and slider 1 sets the add state's
        // weight.
        Assert.EndsWith("0.8\n", play.Run("slider 0 0.8", "frames 1"));
        play.Run("slider 1 0.3");
        Assert.Equal("0.3", play.Get("TestAnimation.addState.weight"));
    }
}
