using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's controller, its bullets, the pause menu and the HUD.
/// </summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void RunsRightLandsAndJumps()
    {
        // The floor's top is at y 0, so a player resting at 0.5 stands on it; starting at 1 means
        // a half-unit fall and one landing sound.
        ManControllerScript man = PlayerOn(Level.GroundLayer, 1);
        Animator anim = man.GetComponent<Animator>();

        Engine.Run(30);
        Assert.InRange(man.transform.position.y, 0.49f, 0.51f);
        Assert.True(anim.GetBool("Grounded"));
        Assert.Equal(1, man.landigSound.timesPlayed);

        Input.SetAxis("Horizontal", 1);
        Engine.Run(30);
        Assert.InRange(man.transform.position.x, 2.3f, 2.6f);
        // A negative x scale marks facing right; a player that never moved faces left, as the
        // bullet test relies on.
        Assert.Equal(-1, man.transform.localScale.x);
        Assert.Equal(1, anim.GetFloat("Speed"));
        Input.SetAxis("Horizontal", 0);

        // Horizontal is back at 0, so the jump goes straight up and must lift the player past 0.55
        // within a few frames and land again within 60.
        Tap("Jump");
        Engine.Run(3);
        Assert.True(man.transform.position.y > 0.55f);
        Assert.False(anim.GetBool("Grounded"));
        Engine.Run(60);
        Assert.InRange(man.transform.position.y, 0.49f, 0.51f);
        Assert.Equal(2, man.landigSound.timesPlayed);
    }

    [Fact]
    public void RestoresTheCheckpointOrUsesDefaultGravity()
    {
        Level.Player(0, 0.5f);
        Engine.Frame(Step);
        // With no saved checkpoint the player's first frame sets gravity to -30, replacing the
        // -9.81 that Physics2D.Reset sets.
        Assert.Equal(-30, Physics2D.gravity.y);

        Engine.Reset();
        PlayerPrefs.SetFloat("PlayerX", 3);
        PlayerPrefs.SetFloat("PlayerY", 2);
        PlayerPrefs.SetFloat("GravityY", 30);
        PlayerPrefs.SetInt("HaveGun", 1);
        // Saved GravityY 30 is restored as upward gravity; one 1/60 s step then gives velocity 0.5
        // and moves the player about 0.008 up from the saved 2, inside the 2 to 2.01 range.
        ManControllerScript man = Level.Player(0, 0.5f);
        Engine.Frame(Step);
        Assert.Equal(3, man.transform.position.x);
        Assert.InRange(man.transform.position.y, 2f, 2.01f);
        Assert.Equal(30, Physics2D.gravity.y);
        Assert.True(man.haveGun);
    }

    [Fact]
    public void LavaOverheatsAndKillsAndCoolsOff()
    {
        ManControllerScript man = PlayerOn(Level.FireDeathLayer);
        Engine.Run(40);
        Assert.True(man.temperature > 500);
        Assert.True(man.isDead);
        // SteamClient lists every call, so a single entry shows the overheat achievement was set
        // only once.
        Assert.Equal(new[] { "ACHIEVEMENT_OVERHEAT" }, SteamClient.achievements);

        Engine.Reset();
        man = PlayerOn(Level.GroundLayer);
        // On plain ground a hot player cools: from 400 the test expects about 300 after 60 frames.
        man.temperature = 400;
        Engine.Run(60);
        Assert.InRange(man.temperature, 290, 310);
        Assert.False(man.isDead);
    }

    [Fact]
    public void SuitBreakDrainsOxygenUntilDeath()
    {
        ManControllerScript man = PlayerOn(Level.GroundLayer);
        // The crack sits on the player, so the low-oxygen effects start and time slows to 0.01
        // within three frames.
        Trigger("Crack", 0, 0).gameObject.layer = Level.O2DeathLayer;
        Engine.Run(3);
        Assert.True(man.LowO2Effect.activeSelf);
        Assert.True(man.Low02Cinematic.activeSelf);
        Assert.True(man.lowO2.isPlaying);
        Assert.Equal(0.01f, Time.timeScale);

        // A frame of a real second is 0.01 s of game time, which drains 0.1 of oxygen.
        Engine.Run(500, 1f);
        // Five hundred frames at 0.1 each drain 50, taking oxygen from 100 to about 50.
        Assert.InRange(man.o2Concentration, 49, 51);
        float x = man.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        // Twenty frames of 0.01 s of game time are 0.2 s, in which the test expects about half a
        // unit of travel.
        Engine.Run(20, 1f);
        Assert.InRange(man.transform.position.x - x, 0.4f, 0.6f);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Jump", true);
        Engine.Frame(1f);
        // The stub's AddForce gives a mass-1 body force times fixedStep, so this checks that the
        // jump force is scaled by the oxygen fraction, roughly half here.
        Assert.Equal(man.jumpForce * man.o2Concentration / 100 * Engine.fixedStep, man.rigidbody2D.velocity.y, 3);

        // Six hundred more frames drain about 60, more than the just under 50 left, so the player
        // suffocates.
        Engine.Run(600, 1f);
        Assert.True(man.isDead);
        Assert.False(man.LowO2Effect.activeSelf);
        Assert.Equal(new[] { "ACHIEVEMENT_OXYGEN" }, SteamClient.achievements);
    }

    [Fact]
    public void PicksUpTheGunAndPausesForIt()
    {
        ManControllerScript man = PlayerOn(Level.GroundLayer);
        BoxCollider2D gun = Trigger("Gun", 0, 0.5f);
        gun.gameObject.tag = "Gun";
        Input.SetAxis("Horizontal", 1);
        Engine.Run(10);
        Assert.False(gun.gameObject);
        Assert.True(man.haveGun);
        Assert.Equal(1, man.gunPickUpSound.timesPlayed);
        Assert.Equal(new[] { "ACHIEVEMENT_GET_GUN" }, SteamClient.achievements);

        // Horizontal is still held, yet the player stays put for 60 frames after the pickup, then
        // covers over 2 units in the next 90.
        float x = man.transform.position.x;
        Engine.Run(60);
        Assert.Equal(x, man.transform.position.x);
        Engine.Run(90);
        Assert.True(man.transform.position.x > x + 2);
    }

    [Fact]
    public void ShootsAtMostThreeBulletsThatFlyAndGoAway()
    {
        ManControllerScript man = PlayerOn(Level.GroundLayer);
        man.haveGun = true;
        Engine.Frame(Step);
        Tap("Fire1");
        GameObject bullet = GameObject.FindWithTag("Bullet");
        Assert.True(bullet.transform.position.x < -0.6f);
        Assert.Equal(-1, bullet.GetComponent<BulletControlScript>().bulletDirection);

        // Four shots give only three bullets and three shot sounds: a fourth is refused while
        // three are in the air.
        Tap("Fire1");
        Tap("Fire1");
        Tap("Fire1");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bullet").Length);
        Assert.Equal(3, man.shotSound.timesPlayed);

        Engine.Run(70);
        Assert.False(bullet);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void DeathByMonsterReloadsLaterAndRReloadsAtOnce()
    {
        int builds = 0;
        Engine.levelBuilder = level => builds++;
        ManControllerScript man = PlayerOn(Level.GroundLayer);
        Trigger("Snake", 0, 0.5f).gameObject.tag = "Monster";
        // The monster kills the player within 150 frames, but the reload waits until within 40
        // more.
        Engine.Run(150);
        Assert.True(man.isDead);
        Assert.Equal(0, builds);
        Engine.Run(40);
        Assert.Equal(1, builds);

        // The reload built nothing, so a fresh player is placed; pressing R reloads in the very
        // next frame.
        man = PlayerOn(Level.GroundLayer);
        Engine.Frame(Step);
        Input.SetKey(KeyCode.R, true);
        Engine.Frame(Step);
        Assert.Equal(2, builds);
    }

    [Fact]
    public void PauseMenuOpensOnceMovesTheCursorAndPicks()
    {
        List<int> loads = new List<int>();
        Engine.levelBuilder = level =>
        {
            loads.Add(level);
            PlayerOn(Level.GroundLayer);
        };
        Engine.Load(2);
        Engine.Frame(Step);
        // Escape is held for five frames to show that holding it still opens one menu.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Run(5);
        Input.SetKey(KeyCode.Escape, false);
        Assert.True(Time.timeScale < 1e-6f);
        Tap("Return");
        // Resume closes the menu; a second one opened while Escape was held would still be found.
        Assert.False(GameObject.Find("_InGameMenu"));
        Assert.Equal(1f, Time.timeScale);

        // Up from the first item wraps to the last, down from the last wraps to the first.
        MenuControllerScript menu = OpenMenu();
        // Positive Vertical moves up, so from item 0 the cursor wraps to item 2, the Main menu
        // entry.
        HoldVertical(1);
        Assert.Equal(2, menu.activeMenuElementNumber);
        Assert.Contains(GUI.labels, label => label.text == "> Main menu");
        HoldVertical(-1);
        Assert.Equal(0, menu.activeMenuElementNumber);
        // Down from item 0 reaches item 1; Jump picks it and loads level 2 again.
        HoldVertical(-1);
        Tap("Jump");
        Assert.Equal(new[] { 2, 2 }, loads);

        OpenMenu();
        // Up from item 0 reaches Main menu again; picking it loads level 0 and restores the time
        // scale.
        HoldVertical(1);
        Tap("Return");
        Assert.Equal(new[] { 2, 2, 0 }, loads);
        Assert.Equal(1f, Time.timeScale);
    }

    static MenuControllerScript OpenMenu()
    {
        Tap("Escape");
        return GameObject.Find("_InGameMenu").GetComponent<MenuControllerScript>();
    }

    /// <summary>
    /// Holds Vertical long enough for one cursor step, then lets it go.
    /// </summary>
    static void HoldVertical(float value)
    {
        Input.SetAxis("Vertical", value);
        Engine.Run(13);
        Input.SetAxis("Vertical", 0);
        Engine.Frame(Step);
    }

    [Fact]
    public void DrawsTheHudAndTheVersion()
    {
        PlayerOn(Level.GroundLayer);
        new GameObject("Version").AddComponent<VersionHelperScript>();
        Engine.Frame(Step);
        List<string> texts = GUI.labels.ConvertAll(label => label.text);
        // A fresh player's HUD is expected to show a temperature of 40 and full oxygen.
        Assert.Contains("T   = 40", texts);
        Assert.Contains("O 2 = 100%", texts);
        Assert.Contains("version:0.1.7", texts);
    }
}
