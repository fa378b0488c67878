/*
 * Plays Stage1 through the Game helper and checks the player robot. The tests cover movement from
 * keys and on-screen buttons, battery drain and shut-down, pickups, hazards, the moving platform,
 * the door, the treadmill and tile display. Time passes only through "wait" commands. "move"
 * places an object at the given coordinates, so a test reaches a pickup or hazard directly and
 * then runs a frame for it to react.
 */
using System;
using System.IO;
using Tiled2Unity;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// These are expression-bodied, so each read looks the component up again on the current
    /// "Player" object and stays valid after Enter reloads the scene.
    /// </summary>
    private static PlayerController Player => Game.Get<PlayerController>("Player");
    private static Animator Anim => Game.Get<Animator>("Player");
    private static AudioSource Sounds => Game.Get<AudioSource>("Player");

    // Loads a stage and waits out the robot's 1.2 s entry.
    private static void Enter()
    {
        Game.Start("Stage1");
        Game.Run("wait 1.3");
    }

    // Runs frames until the battery count drops to the given one; returns the seconds it took.
    private static double RunUntilBattery(int charges)
    {
        // Each loop runs one 0.02 s wait, and the count is converted to seconds with
        // Engine.FixedStep. If the battery is already at or below the target, it returns 0 without
        // running a frame.
        var frames = 0;
        for (; Player.curBattery > charges; frames++)
            Game.Run("wait 0.02");
        return frames * Engine.FixedStep;
    }

    [Fact]
    public void KeysAndButtonsWalkAndJumpOnlyAfterTheEntry()
    {
        // Input during the entry is ignored: after the right arrow is released, the robot ends up
        // idle with speed 0.
        Game.Start("Stage1");
        Game.Run("press RightArrow", "wait 0.1", "release RightArrow", "wait 1.2");
        Assert.Equal(0, Player.speed);
        Assert.True((bool)Anim.parameters["Idle"]);

        // Walking left gives speed and velocity -3, while the animator Speed is the magnitude 3
        // and a negative x scale flips the robot.
        Game.Run("press LeftArrow", "wait 0.04");
        Assert.Equal(-3, Player.speed);
        Assert.Equal(-3, Game.Get<Rigidbody2D>("Player").velocity.x);
        Assert.Equal(3f, Anim.parameters["Speed"]);
        Assert.Equal(-1, Game.Find("Player").transform.localScale.x);
        Game.Run("release LeftArrow", "wait 0.02");
        Assert.Equal(0, Player.speed);

        Game.Run("press UpArrow", "wait 0.02", "release UpArrow");
        Assert.Equal(6, Game.Get<Rigidbody2D>("Player").velocity.y, 3);
        Assert.Contains("jumpSfx", Sounds.played);

        // The on-screen buttons match the keys. The second jumpSfx comes from clicking Jump with
        // no wait, so the click itself plays it.
        Game.Run("click WalkRight", "wait 0.02");
        Assert.Equal(3, Game.Get<Rigidbody2D>("Player").velocity.x);
        Assert.Equal(1, Game.Find("Player").transform.localScale.x);
        Game.Run("click StopMoving", "click Jump");
        Assert.Equal(0, Player.speed);
        Assert.Equal(2, Sounds.played.FindAll(s => s == "jumpSfx").Count);
    }

    [Fact]
    public void BatteryDrainsToTheAlarmThenShutsDownIntoGameOver()
    {
        Enter();
        Assert.InRange(RunUntilBattery(1), 9.9, 10.0);  // one charge lasts 10 s idle
        Assert.Contains("alarmSfx", Sounds.played);
        Assert.True(Game.Shown("HeadOff"));
        Game.Run("wait 0.5");
        Assert.False(Game.Shown("HeadOff"));

        // Once the battery reaches 0, walking is refused and the Off animation is set.
        RunUntilBattery(0);
        Game.Run("wait 0.02", "click WalkRight");
        Assert.True(Player.turnedOff);
        Assert.Equal(0, Player.speed);
        Assert.True((bool)Anim.parameters["Off"]);
        // Together with the next check, this places game over between 1.7 and 1.9 s after the
        // shut-down, with the collider shifted while off.
        Game.Run("wait 1.6");
        Assert.False(Game.Shown("GameOverPanel"));  // 1.7 s after the shut-down
        Assert.Equal(-0.07f, Game.Get<BoxCollider2D>("Player").offset.x);
        Game.Run("wait 0.2");
        Assert.True(Game.Shown("GameOverPanel"));
        Assert.Single(Sounds.played.FindAll(s => s == "batteryEndSfx"));
        Game.Find("GameOverPanel").SetActive(false);
        Game.Run("wait 0.1");
        Assert.False(Game.Shown("GameOverPanel"));  // game over is called once, not every frame
    }

    [Fact]
    public void MovingOrJustJumpingDrainsTwiceAsFast()
    {
        Enter();
        // Worked numbers: walking 1 s costs 2, and 0.5 s after a jump costs 1 more. In the next
        // second, 0.3 s still drain double, for 0.6, and 0.7 s drain normally, for 0.7. So a jump
        // doubles the drain for 0.8 s.
        var before = Player.timer;
        Game.Run("click WalkRight", "wait 1");
        Assert.Equal(before - 2, Player.timer, 1);

        Game.Run("click StopMoving", "click Jump", "wait 0.5");
        Assert.Equal(before - 3, Player.timer, 1);
        Game.Run("wait 1");
        Assert.Equal(before - 3 - 0.3f * 2 - 0.7f, Player.timer, 1);
    }

    [Fact]
    public void PickupsChargeUpToThreeAndRefillTheTimer()
    {
        Enter();
        // The pickup at x 3 brings the count to 3 and refills the timer to 10.
        Game.Run("move Player 3 0", "wait 0.02");
        Assert.Equal(3, Player.curBattery);
        Assert.Equal(10, Player.timer, 1);

        // After 2 s of drain, a second pickup at x 5 keeps the count capped at 3 but still refills
        // the timer. It also plays its sound and shows BatteryGText for less than 1.1 s.
        Game.Run("wait 2", "move Player 5 0", "wait 0.02");
        Assert.Equal(3, Player.curBattery);
        Assert.Equal(10, Player.timer, 1);
        Assert.Contains("batteryGSfx", Sounds.played);
        Assert.True(Game.Shown("BatteryGText"));
        Game.Run("wait 1.1");
        Assert.False(Game.Shown("BatteryGText"));
    }

    [Fact]
    public void DrainerCostsAChargeAndSpikeOrFallEndsTheGame()
    {
        Enter();
        // The drainer at x 7 leaves one charge and spawns a damage particle that is gone within
        // 0.5 s.
        Game.Run("move Player 7 0", "wait 0.02");
        Assert.Equal(1, Player.curBattery);
        Assert.Contains("drainerSfx", Sounds.played);
        Assert.NotNull(Game.Find("DamageParticle(Clone)"));
        Game.Run("wait 0.5");
        Assert.Null(Game.Find("DamageParticle(Clone)"));

        // The spike at x 9 disables the controller and the renderer, marks the robot off and shows
        // game over within 1.8 s.
        Game.Run("move Player 9 0", "wait 0.02");
        Assert.NotNull(Game.Find("DeathParticle(Clone)"));
        Assert.False(Player.enabled);
        Assert.False(Game.Get<Renderer>("Player").enabled);
        Assert.True(Player.turnedOff);
        Game.Run("wait 1.8");
        Assert.True(Game.Shown("GameOverPanel"));

        Enter();
        // Falling to y -9 hides the player and shows game over within a single frame.
        Game.Run("move Player 0 -9", "wait 0.02");
        Assert.False(Game.Shown("Player"));
        Assert.True(Game.Shown("GameOverPanel"));
    }

    [Fact]
    public void PlatformCarriesThePlayerAndTheDoorCompletesTheStageOnlyOnTheGround()
    {
        Enter();
        // The player is carried with the platform to (18, 3), 0.75 above the platform's y. Once
        // the player is moved away to x 25, the platform's next move leaves the player where it
        // is.
        Game.Run("move Player 16 0", "wait 0.02", "move MovingPlatform 18 2.25", "wait 0.02");
        Assert.Equal(18, Game.Find("Player").transform.position.x, 3);
        Assert.Equal(3, Game.Find("Player").transform.position.y, 3);
        Game.Run("move Player 25 0", "wait 0.02", "move MovingPlatform 40 0");
        Assert.Equal(25, Game.Find("Player").transform.position.x, 3);

        // In the air at y 0.2, OpenDoor only sets the flag; no door sound plays.
        Game.Run("move Player 20 0.2", "wait 0.02", "click OpenDoor");
        Assert.True(Player.openDoor);
        Assert.False(Player.isGrounded);
        Assert.DoesNotContain("doorSfx", Sounds.played);

        // On the ground, the same click completes the stage, plays doorSfx and stops the walk.
        Game.Run("move Player 20 0", "wait 0.02", "click WalkRight", "click OpenDoor", "wait 0.02");
        Assert.True((bool)Anim.parameters["StageComplete"]);
        Assert.Contains("doorSfx", Sounds.played);
        Assert.Equal(0, Game.Get<Rigidbody2D>("Player").velocity.x);
    }

    [Fact]
    public void TreadmillPushesThePlayerWhileOnIt()
    {
        Enter();
        // The treadmill carries the player about one unit in 0.5 s. A second later it is off, and
        // the player has come to rest between 13.25 and 13.3.
        Game.Run("move Player 12 0", "wait 0.5");
        Assert.Equal(13, Game.Find("Player").transform.position.x, 1);
        Game.Run("wait 1");
        Assert.False(Game.Get<Treadmill>("Treadmill").isOn);
        Assert.InRange(Game.Find("Player").transform.position.x, 13.25f, 13.3f);
    }

    [Fact]
    public void TilesShowInTheirFrameWindowTakeTheirOpacityAndReportAnImportLeftover()
    {
        // Without Enter the clock starts at load. The tile is hidden at 0.1 s, shown at 0.3 s,
        // hidden at 0.5 s and shown at 0.9 s, and it then has alpha 0.5.
        Game.Start("Stage1");
        var tile = Game.Get<MeshRenderer>("Tile");
        Game.Run("wait 0.1");
        Assert.False(tile.enabled);
        Game.Run("wait 0.2");
        Assert.True(tile.enabled);
        Game.Run("wait 0.2");
        Assert.False(tile.enabled);
        Game.Run("wait 0.4");
        Assert.True(tile.enabled);
        Assert.Equal(0.5f, tile.material.colors["_Color"].a);

        Game.Find("Tile").AddComponent<ImportBehaviour>().Tiled2UnityXmlPath = "map.xml";
        var log = new StringWriter();
        var error = Console.Error;
        // Error output is captured in a StringWriter and restored before the assertions. The
        // report names the XML path and the object "Tile".
        Console.SetError(log);
        Game.Run("wait 0.04");
        Console.SetError(error);
        Assert.Contains("'map.xml' left in scene after importing", log.ToString());
        Assert.Contains("from scene Tile", log.ToString());
    }
}
