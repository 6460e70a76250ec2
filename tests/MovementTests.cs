/*
 * Checks the player's running, jumping, wall sliding, wall running and dashing in a fresh level
 * scene. Each test feeds commands to Run or waits with Until, then compares Velocity, Position and
 * the player's fields with the tuning values it holds.
 */
using Cinemachine;
using UnityEngine;
using Xunit;
using static Play;

public class MovementTests
{
    [Fact]
    public void RunDrivesThePlayerUpToTopSpeedWithDrag()
    {
        var game = Level();
        game.Run("move 1 0", "frames 3");
        Assert.InRange(Velocity.x, 0.1f, 5f);
        Assert.True(Player.dust.isPlaying);
        game.Run("frames 40");
        float top = Velocity.x;
        game.Run("frames 20");
        // FixedUpdate holds the speed at maxRunSpeed; the step's own force comes after it.
        Assert.Equal(top, Velocity.x);
        // Top speed lies between 5 and 5 plus 40 steps of 0.02, the default Time.fixedDeltaTime.
        Assert.InRange(top, 5f, 5f + 40 * 0.02f + 0.001f);
        Assert.Equal(top, Player.GetComponent<Animator>().GetFloat("speed"));
        Assert.Equal(0, Player.rb.drag);
        game.Run("move 0 0", "frames 30");
        // Drag is 0 while input is held, 7 when it stops on the ground and 2.5 once airborne.
        Assert.Equal(7, Player.rb.drag);
        Assert.InRange(Velocity.x, 0, 0.5f);
        game.Run("press Jump", "frames 5");
        Assert.Equal(2.5f, Player.rb.drag);
    }

    [Fact]
    public void JumpDoubleJumpOnlyOnceAndBufferedOnLanding()
    {
        var game = Level();
        game.Run("press Jump");
        Assert.Equal(Player.jumpPower, Velocity.y);
        game.Run("frames 15", "press Jump");
        Assert.Equal(Player.doubleJumpingPower, Velocity.y);
        game.Run("frames 5", "press Jump");
        Assert.True(Velocity.y < Player.doubleJumpingPower);
        // A press long before landing is forgotten; one just before it jumps on landing.
        game.Until(() => Player.IsGrounded());
        game.Run("frames 2");
        Assert.Equal(0, Velocity.y);
        game.Run("press Jump", "frames 15", "press Jump");
        game.Until(() => Velocity.y < 0 && Position.y < 2.5f);
        // The press comes while still falling. The player leaves the ground within 12 frames at
        // jumpPower, so the press was buffered until landing.
        game.Run("press Jump");
        Assert.True(Velocity.y < 0);
        game.Until(() => Velocity.y > 0, 12);
        Assert.Equal(Player.jumpPower, Velocity.y);
    }

    [Theory]
    [InlineData(5, true)]
    [InlineData(20, false)]
    public void CoyoteTimeAfterWalkingOffTheEdge(int framesAfterEdge, bool jumps)
    {
        var game = Level();
        game.Run("move -1 0");
        game.Until(() => !Player.IsGrounded());
        game.Run($"frames {framesAfterEdge}", "press Jump");
        // Jumping 5 frames after leaving the edge still works; after 20 frames it does not.
        Assert.Equal(jumps, Velocity.y == Player.jumpPower);
    }

    [Fact]
    public void ReleasingEarlyHalvesTheRise()
    {
        var game = Level();
        game.Run("press Jump", "frames 3");
        float rising = Velocity.y;
        game.Run("release Jump");
        // Releasing Jump while rising halves the upward speed on that frame.
        Assert.Equal(rising * 0.5f, Velocity.y);
    }

    [Fact]
    public void WallSlideAndWallJumpAwayFromTheWall()
    {
        var game = Level();
        game.Run("move 1 0");
        game.Until(() => Position.x > 21.4f && Velocity.x == 0);
        game.Run("press Jump", "frames 15", "release Jump", "frames 20");
        Assert.True(Player._spriteRenderer.flipX);
        // Against the wall, the fall is held at wallSlidingSpeed and the sprite faces away.
        Assert.Equal(-Player.wallSlidingSpeed, Velocity.y);
        game.Run("press Jump");
        // A wall jump pushes away from the wall and flips the scale. After it, one double jump is
        // still available.
        Assert.Equal(-Player.wallJumpingPower.x, Velocity.x);
        Assert.Equal(-1, Player.transform.localScale.x);
        game.Run("release Jump", "frames 5", "press Jump");
        Assert.Equal(Player.doubleJumpingPower, Velocity.y);
    }

    [Fact]
    public void WallRunInsideTheZoneDrainsAndComesBackOnLanding()
    {
        var game = Level();
        game.Run("move 1 0");
        game.Until(() => Player.isWallRunning);
        game.Run("frames 20");
        Assert.Equal(0, Player.rb.gravityScale);
        Assert.Equal(Player.wallRunSpeed, Velocity.x, 0.05f);
        // Wall-run speed drains while running, here to between 1 and 5.8. It returns to
        // tempWallRunSpeed after the run ends.
        Assert.InRange(Player.wallRunSpeed, 1, 5.8f);
        game.Until(() => !Player.isWallRunning);
        game.Run("frames 2");
        Assert.Equal(Player.tempWallRunSpeed, Player.wallRunSpeed);
        game.Run("move -0.5 0", "frames 60");
        Assert.False(Player.isWallRunning);
        Assert.InRange(Position.x, 14, 20);
    }

    [Fact]
    public void DashAlongTheInputWithGravityOffAndTheCameraShake()
    {
        var game = Level();
        var noise = game.objects["VirtualCamera"].GetComponent<CinemachineBasicMultiChannelPerlin>();
        game.Run("move 1 1", "press Dash");
        Assert.Equal(new Vector2(1, 1).normalized * Player.dashingVelocity, Velocity);
        Assert.Equal(0, Player.rb.gravityScale);
        // The player script is off for the dash, with gravity off and velocity along the
        // normalized input.
        Assert.False(Player.enabled);
        game.Run("frames 1");
        Assert.Equal(5, noise.m_AmplitudeGain);
        game.Run("frames 14");
        Assert.True(Player.enabled);
        Assert.False(Player.isDashing);
        game.Run("press Dash");
        // A second press right after the dash is refused.
        Assert.False(Player.isDashing);
        game.Run("frames 100");
        // The camera shake lasts past 100 frames after the dash and ends within 30 more.
        Assert.Equal(5, noise.m_AmplitudeGain);
        game.Run("frames 30");
        Assert.Equal(0, noise.m_AmplitudeGain);
    }

    [Fact]
    public void DashWithoutInputFollowsTheFacingAndEnds()
    {
        var game = Level();
        game.Run("move -1 0", "frames 5", "move 0 0", "frames 30", "press Dash");
        Assert.Equal(new Vector2(-Player.dashingVelocity, 0), Velocity);
        game.Run("frames 10");
        Assert.True(Player.isDashing);
        game.Run("frames 4");
        Assert.True(Player.enabled);
        // After the dash, gravityScale returns to 2.2.
        Assert.Equal(2.2f, Player.rb.gravityScale);
    }
}
