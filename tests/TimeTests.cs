/*
 * Checks slow motion: holding the key halves the time scale and drains a gauge shown on a slider,
 * releasing it eases time back to normal, an empty gauge ends and refuses slow motion, and the
 * GiveTime pickup adds 0.5 up to a 2.5 cap. A last test reads the debug overlay's text.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TimeTests
{
    [Fact]
    public void SlowMotionWhileHeldDrainsTheGaugeThenTimeReturns()
    {
        var game = Level();
        var slider = Player.timeManager.slider;
        game.Run("press SlowMotion");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.01f, Time.fixedDeltaTime);
        game.Run("frames 60");
        // Sixty frames held take the gauge from its full 2.5 to about 2.
        Assert.Equal(2f, Player.slowmotionDuration, 0.02f);
        Assert.Equal(Player.slowmotionDuration, slider.value);
        Assert.Equal(2.5f, slider.maxValue);
        game.Run("release SlowMotion", "frames 30");
        // Time returns gradually: 30 frames after release the scale is halfway back at 0.75, and
        // by 61 frames it is fully 1.
        Assert.Equal(0.75f, Time.timeScale, 0.02f);
        game.Run("frames 31");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AnEmptyGaugeEndsSlowMotionAndRefusesIt()
    {
        var game = Level();
        // Four hundred frames held are enough to empty the gauge, after which time is back to
        // normal even though the key is still down.
        game.Run("press SlowMotion", "frames 400");
        Assert.Equal(0, Player.slowmotionDuration);
        Assert.Equal(1, Time.timeScale);
        // Pressing again with an empty gauge leaves the time scale at 1.
        game.Run("release SlowMotion", "press SlowMotion");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TimePickupRefillsTheGaugeAndDisappears()
    {
        var game = Level();
        var pickup = game.objects["GiveTime"];
        game.Run("press SlowMotion", "frames 120", "release SlowMotion", "move -1 0");
        // The gauge is read before walking to the pickup, so the refill can be checked as exactly
        // 0.5 more.
        float gauge = Player.slowmotionDuration;
        game.Until(() => !pickup.activeSelf);
        Assert.Equal(gauge + 0.5f, Player.slowmotionDuration);
    }

    [Fact]
    public void AFullGaugeLeavesThePickupAndTheRefillStopsAt2Point5()
    {
        var game = Level();
        var pickup = game.objects["GiveTime"];
        game.Run("move -1 0");
        // With the gauge still full, walking over the pickup leaves it in place.
        game.Until(() => Position.x < -13);
        Assert.True(pickup.activeSelf);
        // Spending a little of the gauge and walking back lets the pickup be taken, but the refill
        // stops at 2.5 rather than adding the full 0.5.
        game.Run("press SlowMotion", "frames 20", "release SlowMotion", "move 1 0");
        game.Until(() => !pickup.activeSelf);
        Assert.Equal(2.5f, Player.slowmotionDuration);
    }

    [Fact]
    public void DebugOverlayShowsVelocityFpsScreenGaugeAndTimeScale()
    {
        var game = Level();
        var panel = game.objects["DebugPanel"];
        Assert.False(panel.activeSelf);
        game.Run("press Debug", "move 1 0", "frames 2");
        Assert.True(panel.activeSelf);
        string text = game.objects["DebugText"].GetComponent<TMPro.TMP_Text>().text;
        // Each label is followed by a colon and two spaces, with the velocity printed to three
        // decimals.
        Assert.Contains("Velocity X :  " + Velocity.x.ToString("f3"), text);
        Assert.Contains("fps :  60.00", text);
        Assert.Contains("Screen size :  1920x1080", text);
        Assert.Contains("Refresh rate :  60", text);
        Assert.Contains("Slowmotion : 2.5", text);
        Assert.Contains("Time scale : 1", text);
    }
}
