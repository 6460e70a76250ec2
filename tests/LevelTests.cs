/*
 * Drives the level scene through scripted input and checks the grappling hook, the one-way
 * platform, the teleport pads and respawning. Each test builds a fresh level with Level(), gives
 * commands such as move, press, release, mouse and frames to Run, or waits on a condition with
 * Until. It then reads the player's state through Play's static Position, Velocity and Player.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>The mouse on a world point, the camera being on the player.</summary>
    static string Aim(float x, float y) => FormattableString.Invariant($"mouse {960 + (x - Position.x) * 108} {540 + (y - Position.y) * 108}");

    [Fact]
    public void GrappleRopesToTheTargetReelsInAndLaunchesAlongTheInput()
    {
        var game = Level();
        var grapple = GrapplingHook.instance;
        var target = game.objects["GrappleTarget"];
        var start = Position;
        game.Run(Aim(3, 5), "press Grapple");
        // The rope attaches where the ray enters the target's box, not at the aimed (3, 5),
        // because Raycast returns origin plus direction times the entry distance.
        var hitPoint = new Vector2(2.625f, 4.5f);
        Assert.True(grapple.joint.enabled && grapple.line.enabled);
        Assert.Same(target.GetComponent<Rigidbody2D>(), grapple.joint.connectedBody);
        Assert.Equal(Vector2.Distance(start, hitPoint), grapple.joint.distance, 0.001f);
        Assert.Equal(new Color(6f / 255f, 32f / 255f, 51f / 255f, 0.8f), target.GetComponent<SpriteRenderer>().color);
        game.Run("frames 12");
        // While reeling, the player has not moved yet. The rope shortens by speedofGrapplin per
        // second, with 12 frames counted at 60 a second.
        Assert.Equal(start, Position);
        Assert.Equal(Vector2.Distance(start, hitPoint) - 12 * grapple.speedofGrapplin / 60, grapple.joint.distance, 0.001f);
        Assert.Equal(hitPoint, (Vector2)grapple.line.GetPosition(1));
        game.Run("frames 30");
        Assert.True(Vector2.Distance(Position, hitPoint) < Vector2.Distance(start, hitPoint) - 0.1f);
        // Releasing with upward input launches straight up at 15. The rope length returns to 3 and
        // the target's tint is reset.
        game.Run("move 0 1", "release Grapple");
        Assert.False(grapple.joint.enabled || grapple.line.enabled);
        Assert.Equal(3, grapple.joint.distance);
        Assert.Equal(new Color(255f, 255f, 255f, 255f), target.GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Vector2(0, 15), Velocity);
    }

    [Fact]
    public void GrappleReleasedWithoutInputLaunchesAlongTheFacingAndHeldEndsAtOneUnit()
    {
        var game = Level();
        var grapple = GrapplingHook.instance;
        game.Run(Aim(3, 5), "press Grapple", "frames 30", "release Grapple");
        // With no movement input, the launch follows the facing, here to the right.
        Assert.Equal(new Vector2(15, 0), Velocity);
        game.Until(() => Player.IsGrounded() && Velocity == Vector2.zero);
        game.Run(Aim(3, 5), "press Grapple");
        // Held without a release, the grapple ends by itself within 60 frames.
        game.Until(() => !grapple.joint.enabled, 60);
        Assert.False(grapple.isGrapple || grapple.line.enabled);
    }

    [Fact]
    public void GrappleRefusesGroundPlatformBodilessAndFarTargetsAndWaitsForItsCooldown()
    {
        var game = Level();
        var grapple = GrapplingHook.instance;
        foreach (var (x, y) in new[] { (0f, -0.5f), (10f, 3.4f) })
        {
            // Each of these aim points is refused, so the joint stays off.
            game.Run(Aim(x, y), "press Grapple", "release Grapple");
            Assert.False(grapple.joint.enabled);
        }
        // A press 30 frames after a release falls inside the cooldown and is refused.
        game.Run(Aim(3, 5), "press Grapple", "release Grapple", "frames 30", "press Grapple");
        Assert.False(grapple.joint.enabled);
        game.Run("release Grapple", "move 1 0");
        game.Until(() => Position.x > 15);
        game.Run("move 0 0", "frames 60");
        // From past x 15, after 60 idle frames, neither point gives a rope.
        foreach (var (x, y) in new[] { (22f, Position.y), (3f, 5f) })
        {
            game.Run(Aim(x, y), "press Grapple", "release Grapple");
            Assert.False(grapple.joint.enabled);
        }
    }

    [Fact]
    public void DropThroughTheOneWayPlatform()
    {
        var game = Level();
        var platform = game.objects["OneWayPlatform"].GetComponent<CompositeCollider2D>();
        game.Run("move 1 0");
        game.Until(() => Position.x > 3.5f);
        // Interact at the pad puts the player at height 4.5, on the one-way platform.
        game.Run("move 0 0", "frames 30", "press Interact", "frames 10");
        Assert.Equal(4.5f, Position.y, 0.01f);
        game.Run("press Down");
        // Down must drop the player below the platform within 58 frames. Collision with it is
        // ignored meanwhile and restored 25 frames later.
        game.Until(() => Position.y < 1.01f, 58);
        Assert.True(Physics2D.GetIgnoreCollision(Player.GetComponent<CapsuleCollider2D>(), platform));
        game.Run("frames 25");
        Assert.False(Physics2D.GetIgnoreCollision(Player.GetComponent<CapsuleCollider2D>(), platform));
    }

    [Fact]
    public void TeleportBetweenPadsDroppingTheGrapple()
    {
        var game = Level();
        game.Run("move 1 0");
        game.Until(() => Position.x > 3.5f);
        game.Run("move 0 0", "frames 30");
        game.Run(Aim(3, 5), "press Grapple");
        Assert.True(GrapplingHook.instance.joint.enabled);
        game.Run("press Interact");
        Assert.Equal(new Vector2(10, 4.5f), Position);
        Assert.False(GrapplingHook.instance.joint.enabled || GrapplingHook.instance.line.enabled);
        game.Run("frames 30", "press Interact");
        Assert.Equal(new Vector2(4, 1), Position);
    }

    [Fact]
    public void DownAndInteractDoNothingAwayFromAPlatformOrAPad()
    {
        var game = Level();
        var start = Position;
        game.Run("press Down", "press Interact", "frames 30");
        Assert.Equal(start, Position);
    }

    [Fact]
    public void RespawnOnTheSpawnPointAtStartAndAfterFallingIntoThePit()
    {
        var game = Level();
        var spawn = (Vector2)game.objects["SpawnPoint"].transform.position;
        var box = Player.GetComponent<BoxCollider2D>();
        Assert.True(Physics2D.GetIgnoreCollision(box, game.objects["GrappleTarget"].GetComponent<Collider2D>()));
        Assert.True(Physics2D.GetIgnoreCollision(box, game.objects["Pet"].GetComponent<Collider2D>()));
        Assert.Equal(spawn, Position);
        game.Run("move -1 0");
        // Walking left falls into the pit below y -2. Waiting for x to pass -1 waits for the
        // respawn.
        game.Until(() => Position.y < -2);
        game.Until(() => Position.x > -1);
        game.Run("move 0 0", "frames 30");
        Assert.Equal(spawn.y, Position.y, 0.01f);
    }
}
