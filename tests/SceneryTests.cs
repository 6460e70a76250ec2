/*
 * Drives the level through the harness's text commands and checks the scenery: the sign's dialogue
 * panel, the pet that trails the player, the parallax background, the music playlist, the player's
 * animation state and the monster asset's printout. Each test starts a fresh game with Level,
 * finds scene objects by name in game.objects, and advances time with Run or Until before
 * asserting.
 */
using UnityEngine;
using Xunit;
using static Play;

public class SceneryTests
{
    [Fact]
    public void SignShowsItsFirstSentenceBesideTheBoardHidesOnExitShowsAgainAndContinues()
    {
        var game = Level();
        var panel = game.objects["DialoguePanel"];
        var text = DialogueManager.instance.dialogueText;
        var sentences = game.objects["Sign"].GetComponent<DialogueTrigger>().dialogue.sentences;
        game.Run("move -1 0");
        game.Until(() => panel.activeSelf);
        Assert.Equal(sentences[0], text.text);
        // Both sides are cast to Vector2 so only x and y are compared and any depth difference is
        // ignored.
        Assert.Equal((Vector2)game.objects["Signboard"].transform.position, (Vector2)panel.transform.position);
        // Walking left on past the sign until x drops below -7.6 takes the player out of its
        // range, which should hide the panel.
        game.Until(() => Position.x < -7.6f);
        Assert.False(panel.activeSelf);
        // Blanking the text means the next equality proves the first sentence was written again on
        // re-entry, not left over from before.
        text.text = "";
        game.Run("move 1 0");
        game.Until(() => panel.activeSelf);
        Assert.Equal(sentences[0], text.text);
        game.Run("click Continue");
        Assert.Equal(sentences[1], text.text);
        game.Run("click Continue");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void PetFollowsThePlayerAndStopsNearIt()
    {
        var game = Level();
        var pet = game.objects["Pet"].transform;
        game.Run("move 1 0", "frames 60", "move 0 0", "frames 120");
        // After 60 frames of running and 120 of standing, the pet should sit between 1.4 and 1.5
        // units from the player.
        Assert.InRange(Vector2.Distance(pet.position, Position), 1.4f, 1.5f);
        var stopped = pet.position;
        game.Run("frames 30");
        // Thirty more frames with no change show the pet stays put once close enough.
        Assert.Equal((Vector2)stopped, (Vector2)pet.position);
    }

    [Fact]
    public void BackgroundMovesByItsFactorAndLeapfrogsByItsWidth()
    {
        var game = Level();
        var background = game.objects["Background"].transform;
        var camera = Camera.main.transform;
        game.Run("move 1 0");
        game.Until(() => Position.x > 8);
        game.Run("move 0 0", "frames 60");
        // The background's x tracks half of the camera's x.
        Assert.Equal(camera.position.x * 0.5f, background.position.x, 0.001f);
        game.Run("move 1 0");
        game.Until(() => Position.x > 18);
        game.Run("move 0 0", "frames 60");
        // Further on, the same half-speed rule holds plus an offset of 8, so the background has
        // jumped ahead once.
        Assert.Equal(8 + camera.position.x * 0.5f, background.position.x, 0.001f);
    }

    [Fact]
    public void PlaylistPlaysItsClipsInTurnAndWraps()
    {
        var game = Level();
        var source = game.objects["AudioManager"].GetComponent<AudioSource>();
        Assert.Equal("Theme", source.clip.name);
        game.Run("frames 120");
        // Each 120 frames moves the playlist on by one clip, and after Cave it comes back to
        // Theme.
        Assert.Equal("Cave", source.clip.name);
        game.Run("frames 120");
        Assert.Equal("Theme", source.clip.name);
    }

    [Fact]
    public void AnimationStatePlayedByNameAndARepeatSkipped()
    {
        var game = Level();
        var animator = Player.GetComponent<Animator>();
        game.Run("anim " + playerAnim.PLAYER_RUN);
        Assert.Equal(playerAnim.PLAYER_RUN, animator.stateName);
        // Setting the animator directly to idle leaves the script unaware, so the second run
        // request is treated as a repeat and skipped, keeping idle.
        animator.Play(playerAnim.PLAYER_IDLE);
        game.Run("anim " + playerAnim.PLAYER_RUN);
        Assert.Equal(playerAnim.PLAYER_IDLE, animator.stateName);
    }

    [Fact]
    public void MonsterAssetPrinted()
    {
        var game = Level();
        // Log captures what the command writes to the console; Trim drops the trailing line break
        // before comparing.
        Assert.Equal("Slime: Une petite boule de gelée. Damage: 3health: 10", game.Log("monster").Trim());
    }
}
