/*
 * Drives the example host through its scenes as standard input would, then checks PlayerLoop
 * state, PlayerPrefs and the captured console output. The constructor points Console output at a
 * fresh StringWriter and restarts the player loop, which clears PlayerPrefs and rebuilds scene 0,
 * so every test begins at the splash. The helpers build on each other: ToSelect reaches character
 * select, and ToLevel goes on through both confirms into the level. Parallel runs are off because
 * the player loop, its object list and Console output are static and shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new run of the example from scene 0, fed lines as standard input would be.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Must come before Start, so that Start's "scene 0" line lands in this test's output.
        Console.SetOut(output);
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Program.Play(line);
    }

    /// <summary>
    /// Finds only objects active in the hierarchy, so Assert.Null on the result also holds for an
    /// object that exists but is hidden.
    /// </summary>
    static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    static Vector3 At(string name) => Find(name).transform.position;

    /// <summary>
    /// 151 frames pass the splash, as the first test shows; one frame holding Joystick1Button0
    /// leaves the menu for scene 2, and the empty line releases the key so that a later press is
    /// new again.
    /// </summary>
    static void ToSelect() => Play("151", "Joystick1Button0", "");

    /// <summary>Plays the moves on the character select, confirms both players and plays the level's first frame.</summary>
    static void ToLevel(params string[] moves)
    {
        ToSelect();
        Play(moves);
        // Both confirm buttons go in one frame; the level loads at the end of it, and the empty
        // line is the level's first frame, where its scripts' Start runs.
        Play("Joystick2Button0 Joystick1Button0", "");
    }

    /// <summary>
    /// Checks every skin, the inactive ones too, since objects are not filtered by activity here.
    /// </summary>
    static bool Walking(string player) => PlayerLoop.objects.Where(o => o.name.StartsWith(player + "Skin"))
        .All(skin => skin.GetComponent<Animator>().GetBool("Walk"));

    [Fact]
    public void SplashLoadsTheMenuAfterThreeSeconds()
    {
        // 149 frames make 2.98 s; two more frames carry the run past 3 s.
        Play("149");
        Assert.Equal(0, PlayerLoop.scene);
        Play("2");
        Assert.Equal(1, PlayerLoop.scene);
    }

    [Fact]
    public void MenuOpensOnTheTitleShowsOptionsAndGoesToPlay()
    {
        // The scene loads at the end of frame 151; the empty line is the menu's first frame, where
        // its Start runs.
        Play("151", "");
        Assert.NotNull(Find("TitleText"));
        Assert.Null(Find("OptionsMenu"));
        Play("click ShowOptionsMenu");
        Assert.Null(Find("TitleText"));
        Assert.NotNull(Find("OptionsMenu"));
        Play("click GoPlay");
        Assert.Equal(2, PlayerLoop.scene);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("click ExitGame")]
    public void MenuQuits(string line)
    {
        Play("151", "");
        Assert.False(Program.Play(line));
        // Once Application.Quit has been called, the host prints quit as its last line.
        Assert.EndsWith("quit" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void SelectStepsPushesPastTheOtherConfirmsAndLoadsTheLevel()
    {
        ToSelect();
        Assert.Equal(2, PlayerLoop.scene);
        // Holding right moves in steps: after nine frames Player1 is still on Slot0, and each of
        // the next two single frames moves it one slot.
        Play("9 Joy1_Horizontal=1");
        Assert.Equal(At("Slot0"), At("Player1"));
        Assert.Equal(At("Slot1"), At("Player2"));
        Play("Joy1_Horizontal=1");
        Assert.Equal(At("Slot1"), At("Player1"));
        Play("Joy1_Horizontal=1");
        Assert.Equal(At("Slot2"), At("Player1"));

        Play("Joystick2Button0");
        Assert.Null(Find("P1image"));
        Assert.NotNull(Find("SelectedP1"));
        // With Player2 confirmed, twelve more frames to the right leave Player1 on Slot2.
        Play("12 Joy1_Horizontal=1");
        Assert.Equal(At("Slot2"), At("Player1"));
        Play("Joystick1Button0");
        Assert.InRange(PlayerLoop.scene, 5, 6);
        // PlayerPrefs carry the chosen slot indexes into the level; only PlayerLoop.Start clears
        // them.
        Assert.Equal(2, PlayerPrefs.GetInt("P1Character"));
        Assert.Equal(1, PlayerPrefs.GetInt("P2Character"));
    }

    [Fact]
    public void SelectCursorsStopAtTheEndsAndArePushedBackOffTheOtherThere()
    {
        ToSelect();
        Play("100 Joy1_Horizontal=-1 Joy2_Horizontal=1");
        Assert.Equal(At("Slot0"), At("Player1"));
        Assert.Equal(At("Slot7"), At("Player2"));
        Play("101 Joy1_Horizontal=1");
        Assert.Equal(At("Slot6"), At("Player1"));
        Play("100 Joy2_Horizontal=-1", "100 Joy1_Horizontal=1");
        Assert.Equal(At("Slot0"), At("Player2"));
        Assert.Equal(At("Slot7"), At("Player1"));
        Play("200 Joy1_Horizontal=-1");
        // Send prints any exception a script throws, by its type name, and goes on, so an
        // exception type ending in Exception would show up in this output.
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void SelectEscapeReturnsToTheMenu()
    {
        ToSelect();
        Play("Escape");
        Assert.Equal(1, PlayerLoop.scene);
    }

    [Theory]
    [InlineData("Escape", 1, 1)]
    [InlineData("Joystick2Button0", 5, 6)]
    public void Player1FinishingShowsItsCharacterAsWinner(string line, int low, int high)
    {
        ToLevel("12 Joy1_Horizontal=1");
        // Player1 walks 19 frames left toward the finish at x -5 and jumps with Joystick2Button0,
        // which is Player1's jump as JumpsOnlyWhileGrounded shows; then 20 more frames reach the
        // finish and load scene 3.
        Play("19 Joy1_Horizontal=-1", "Joystick2Button0", "20");
        Assert.Equal(3, PlayerLoop.scene);
        Play("");
        // Exactly one winner is shown, Winner2, matching the character index Player1 picked.
        Assert.Equal(new[] { "Winner2" }, PlayerLoop.objects.Where(o => o.name.StartsWith("Winner") && o.activeSelf).Select(o => o.name));
        Play(line);
        Assert.InRange(PlayerLoop.scene, low, high);
    }

    [Fact]
    public void Player1ShowsItsCharacterMovesTurnsAndWalks()
    {
        ToLevel("12 Joy1_Horizontal=1");
        Assert.Contains(Environment.NewLine + "2" + Environment.NewLine, output.ToString());
        Assert.NotNull(Find("Player1Skin2"));
        Assert.NotNull(Find("Player1Life2"));
        Play("5 Joy1_Horizontal=-1");
        // Five frames move it 0.8, which is 0.16 a frame or 8 units a second; a rotation.y of 1 is
        // the stub Euler's 180-degree turn about y, since sin(90°) = 1.
        Assert.Equal(-2.8, At("Player1").x, 3);
        Assert.Equal(1, Find("Player1").transform.rotation.y, 3);
        Assert.True(Walking("Player1"));
        Play("");
        Assert.False(Walking("Player1"));
    }

    [Fact]
    public void Player2ShowsItsCharacterMovesWithStickOrArrowsAndShootsPlayer1()
    {
        ToLevel();
        Assert.NotNull(Find("Player2Skin1"));
        Assert.NotNull(Find("Player2Life1"));
        Play("5 Joy2_Horizontal=1");
        Assert.Equal(2.8, At("Player2").x, 3);
        Assert.Equal(1, Find("Player2").transform.rotation.y, 3);
        Assert.True(Walking("Player2"));
        Play("5 LeftArrow Horizontal2=-1 Joy2_Horizontal=-1");
        Assert.Equal(2.0, At("Player2").x, 3);
        // Back at 2.0 after moving 0.8 left, with rotation.y 0: facing left is this player's
        // unturned pose, with its front points at local x -0.55.
        Assert.Equal(0, Find("Player2").transform.rotation.y, 3);
        Play("Joystick1Button1", "20");
        // One hit takes Life from 3 to 2, and PrintLife2 is the object then shown.
        Assert.Equal(2, Find("Player1").GetComponent<PlayerMove>().Life);
        Assert.NotNull(Find("Player1PrintLife2"));
    }

    [Theory]
    [InlineData("Player1", "Joystick2Button0")]
    [InlineData("Player2", "UpArrow")]
    [InlineData("Player2", "Joystick1Button0")]
    public void JumpsOnlyWhileGrounded(string player, string jump)
    {
        ToLevel();
        var body = Find(player).GetComponent<Rigidbody2D>();
        Play(jump);
        float up = body.velocity.y;
        // A jump sets the vertical velocity above 10; five frames later, in the air, gravity has
        // taken about 0.59 a frame off it, and a second press adds nothing back.
        Assert.True(up > 10);
        Play("5", jump);
        Assert.True(body.velocity.y < up);
    }

    [Theory]
    [InlineData("Joystick2Button1", "Bullet(Clone)")]
    [InlineData("E", "Bullet2(Clone)")]
    public void FiresAtMostOncePerFifthOfASecond(string fire, string bullet)
    {
        ToLevel();
        int Bullets() => PlayerLoop.objects.Count(o => o.name == bullet);
        // Counting from the level's first frame: a press on frame 10 gives no bullet, one on frame
        // 12 gives the first, one on frame 14 is refused, and one on frame 25 gives the second.
        Play("8", fire);
        Assert.Equal(0, Bullets());
        Play("", fire);
        Assert.Equal(1, Bullets());
        Play("", fire);
        Assert.Equal(1, Bullets());
        Play("10", fire);
        Assert.Equal(2, Bullets());
    }

    [Fact]
    public void Bullet2HitsTakeLivesShowingPrintLifeUntilPlayer1IsDestroyed()
    {
        ToLevel();
        Play("10", "E", "20");
        Assert.Equal(2, Find("Player1").GetComponent<PlayerMove>().Life);
        Assert.NotNull(Find("Player1PrintLife2"));
        Assert.Null(Find("Player1PrintLife1"));
        Play("E", "20");
        Assert.NotNull(Find("Player1PrintLife1"));
        Play("E", "20");
        Assert.Null(Find("Player1"));
        Assert.NotNull(Find("Player1PrintLife0"));
    }

    [Theory]
    [InlineData("Player2", "", "80 Joy2_Horizontal=1")]
    [InlineData("Player2", "10 Joy1_Horizontal=1,Joystick2Button1,20", "80 Joy2_Horizontal=1")]
    [InlineData("Player1", "10,E,20", "10 Joy1_Horizontal=1,Joy1_Horizontal=1 Joystick2Button0,100 Joy1_Horizontal=1")]
    public void RespawnTakesAllRemainingLives(string player, string hits, string fall)
    {
        ToLevel();
        // Each comma-separated part is played as its own line, so the hits can take some lives
        // before the fall takes the rest.
        Play(hits.Split(','));
        // At 0.16 a frame, walking right takes Player2 past the floor's right end at x 8 well
        // within 80 frames, so it drops into Respawn.
        Play(fall.Split(','));
        Assert.Null(Find(player));
        Assert.NotNull(Find(player + "PrintLife0"));
    }

    [Fact]
    public void BulletsFlyAlongTheirRightPassTheirOwnerAndVanishOnContactOrAfterTwoSeconds()
    {
        ToLevel();
        Play("10 Joy2_Horizontal=1", "E Joystick2Button1");
        GameObject left = Find("Bullet(Clone)"), right = Find("Bullet2(Clone)");
        float leftX = left.transform.position.x, rightX = right.transform.position.x;
        Play("");
        // Bullets move 0.24 a frame, 12 units a second, each along its own right: Player1's toward
        // -x and Player2's toward +x.
        Assert.Equal(leftX - 0.24, left.transform.position.x, 3);
        Assert.Equal(rightX + 0.24, right.transform.position.x, 3);
        Play("25");
        // An Object converts to false once destroyed; Player1's bullet is gone after meeting
        // something within 25 frames, while Player2's still flies.
        Assert.False(left);
        Assert.True(right);
        Play("73");
        Assert.True(right);
        // About 100 frames, or 2 s, after the shot the bullet is removed: it still exists 99
        // frames on and is gone by frame 101.
        Play("2");
        Assert.False(right);
    }

    [Fact]
    public void LevelEscapeReturnsToTheMenu()
    {
        ToLevel();
        Play("Escape");
        Assert.Equal(1, PlayerLoop.scene);
    }
}
