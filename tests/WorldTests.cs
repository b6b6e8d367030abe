/*
 * Builds small scenes of triggers, bodies and prefabs for each world script and advances them with
 * Engine.Run, then checks what the script left behind: destroyed objects, moved or rotated
 * transforms, GUI label colours, audio state, PlayerPrefs, the loaded level and what SteamClient
 * recorded. Where only the player's entering a trigger matters, a kinematic Body tagged Player
 * stands in for it, and a trigger created over that body fires without any movement. Timings are
 * counted in frames and checked against ranges, since per-frame steps rarely land on exact values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Hints, monsters, platforms, music, the boss, the ending, the ship, screen and
/// camera followers, saved data and achievements.
/// </summary>
public class WorldTests : GameTest
{
    [Fact]
    public void TextHintFadesInHoldsFadesOutAndGoes()
    {
        GameObject viewer = new GameObject("TextViewer");
        viewer.AddComponent<TextViewerScript>();
        // The hint trigger covers the body placed below, so the body's entry fires it and the
        // trigger is then expected to destroy itself.
        TextTriggerScript hint = Trigger("Hint", 0, 0).gameObject.AddComponent<TextTriggerScript>();
        hint.textViewerPref = Engine.Prefab(viewer);
        hint.textMessage = "Jump!";
        hint.fadeInTime = hint.showTime = hint.fadeOutTime = 0.5f;
        Body(0, 0);

        // With 0.5 s per phase and frames of 1/60 s, 20 frames fall in the fade-in, 45 in the
        // hold, 80 in the fade-out and 100 after it ends.
        Engine.Run(20);
        Assert.False(hint);
        Assert.InRange(Label("Jump!").color.a, 0.1f, 0.9f);
        Engine.Run(25);
        Assert.True(Label("Jump!").color.a >= 1);
        Engine.Run(35);
        Assert.InRange(Label("Jump!").color.a, 0.1f, 0.9f);
        Engine.Run(20);
        Assert.DoesNotContain(GUI.labels, label => label.text == "Jump!");
        Assert.False(GameObject.Find("TextViewer(Clone)"));

        // With no fade-in the hint shows at once, then still fades out and goes.
        hint = Trigger("Hint", 0, 0).gameObject.AddComponent<TextTriggerScript>();
        // The viewer object itself serves as the prefab here, and the body still standing in the
        // new trigger fires it.
        hint.textViewerPref = viewer;
        hint.textMessage = "Run!";
        hint.showTime = hint.fadeOutTime = 0.5f;
        Engine.Run(5);
        // fadeInTime is left unset, and the label is expected fully opaque within five frames.
        Assert.Equal(1f, Label("Run!").color.a);
        // Seventy frames pass the 1 s of hold and fade-out, so the clone is gone.
        Engine.Run(70);
        Assert.False(GameObject.Find("TextViewer(Clone)"));
    }

    [Fact]
    public void SnakePatrolsAndDiesToABullet()
    {
        // A GameSteamStats object is present so the snake's death can be counted in
        // STAT_SNAKES_KILLED.
        new GameObject("EnemyDataSender").AddComponent<GameSteamStats>();
        Level.Box("Ground", 0, -0.5f, 40, 1);
        MonsterControllerScript snake = Level.Snake(0, 0.3f);
        // The snake walks left, near x -1.5 after 60 frames, and by 130 it has turned to face
        // right without passing x -2.9.
        Engine.Run(60);
        Assert.InRange(snake.transform.position.x, -1.6f, -1.4f);
        Engine.Run(70);
        Assert.Equal(-1, snake.transform.localScale.x);
        Assert.True(snake.transform.position.x > -2.9f);

        // A bullet placed on the snake hits at once: death animation, sound and stat come within
        // three frames, and the circle collider goes first.
        Object.Instantiate(Level.Bullet(), snake.transform.position, Quaternion.identity);
        Engine.Run(3);
        Assert.True(snake.GetComponent<Animator>().GetBool("Dead"));
        Assert.Equal(1, snake.monsterDeathSound.timesPlayed);
        Assert.Equal(1, SteamClient.GetStat("STAT_SNAKES_KILLED"));
        Assert.Empty(snake.gameObject.GetComponents<CircleCollider2D>());
        // Later the box collider goes too and the body turns kinematic, so the corpse neither
        // collides nor falls.
        Engine.Run(30);
        Assert.Empty(snake.gameObject.GetComponents<BoxCollider2D>());
        Assert.True(snake.rigidbody2D.isKinematic);
    }

    [Fact]
    public void PlatformStartsOnEntryCarriesLoopsAndLetsGo()
    {
        // The solid box spans y -0.1 to 0.1 and the trigger zone above it 0.1 to 0.5, so a rider
        // standing on top is inside the zone.
        BoxCollider2D platform = Level.Box("Platform", 0, 0, 2, 0.2f);
        BoxCollider2D zone = platform.gameObject.AddComponent<BoxCollider2D>();
        zone.size = new Vector2(2, 0.4f);
        zone.center = new Vector2(0, 0.3f);
        zone.isTrigger = true;
        MovingPlatformScript moving = platform.gameObject.AddComponent<MovingPlatformScript>();
        moving.startByTrigger = true;
        moving.routePoints = new List<Transform> { new GameObject("A").transform, new GameObject("B").transform };
        moving.routePoints[1].position = new Vector3(2, 0, 0);
        // It stands at a depth of its own and still reaches its points.
        platform.transform.position = new Vector3(0, 0, 1);
        // With startByTrigger set, the platform stays put until the zone is entered.
        Engine.Run(30);
        Assert.Equal(0, platform.transform.position.x);

        // The player drops from 1.2 onto the platform and starts it, then is parented and carried
        // while staying over its centre.
        ManControllerScript man = Level.Player(0, 1.2f);
        Engine.Run(60);
        Assert.InRange(platform.transform.position.x, 0.7f, 1.1f);
        Assert.Equal(platform.transform, man.transform.parent);
        Assert.InRange(man.transform.position.x - platform.transform.position.x, -0.05f, 0.05f);
        Assert.True(man.isOnPlatform);
        Assert.Equal(1f, man.platformSpeed);
        Assert.Equal(1f, man.platformDrictionVector.x);

        // Past the last point the route wraps to the first.
        Engine.Run(90);
        // The platform is now heading back toward point A, so the rider's direction flips to -1.
        Assert.Equal(-1f, man.platformDrictionVector.x);
        Assert.InRange(platform.transform.position.x, 0.7f, 1.5f);

        // Walking left off the edge unparents the rider and clears isOnPlatform.
        Input.SetAxis("Horizontal", -1);
        Engine.Run(40);
        Assert.Null(man.transform.parent);
        Assert.False(man.isOnPlatform);
    }

    [Fact]
    public void SmartPlatformSlidesOnceToItsPoint()
    {
        new GameObject("Steamworks").AddComponent<Steamworks>();
        // The body starts far right, so the platform waits until the body is moved beside it.
        GameObject player = Body(5, 0);
        SmartPlatformController smart = Level.Box("Smart", 0, 0, 2, 0.2f).gameObject.AddComponent<SmartPlatformController>();
        smart.RoutePoint = new GameObject("Point").transform;
        // It stands at a depth of its own and still stops at the point.
        smart.transform.position = new Vector3(0, 0, 1);
        smart.RoutePoint.position = new Vector3(3, 0, 0);
        Engine.Run(30);
        Assert.Equal(0, smart.transform.position.x);

        player.transform.position = new Vector3(1.5f, 0, 0);
        // The platform slides once to x 3, stops there and grants the achievement through the
        // Steamworks object.
        Engine.Run(120);
        Assert.InRange(smart.transform.position.x, 2.9f, 3.1f);
        Assert.Equal(new[] { "ACHIEVEMENT_RED_AND_DODGY" }, SteamClient.achievements);
    }

    /// <summary>
    /// MusicControllerScript keeps its first instance for the whole process, so all the music
    /// cases share this test.
    /// </summary>
    [Fact]
    public void MusicSurvivesLoadsCrossFadesStopsAndStopsAll()
    {
        MusicControllerScript second = null;
        // Each load builds another controller; the first is expected to survive the load and the
        // new one to be destroyed.
        Engine.levelBuilder = level => second = Music();
        MusicControllerScript music = Music();
        Engine.Frame(Step);
        Engine.Load(1);
        Engine.Frame(Step);
        Assert.True(music);
        Assert.False(second);

        // Each music trigger is made at the origin over this body, so creating one is enough to
        // fire it.
        Body(0, 0);
        MusicTrigger(MusicTriggerScript.tAction.Start, 0);
        Engine.Run(60);
        // Starting a track fades it toward the 0.8 set in Music: about half after 60 frames, near
        // full after 150.
        Assert.True(music.soundTrack[0].isPlaying);
        Assert.InRange(music.soundTrack[0].volume, 0.3f, 0.5f);
        Engine.Run(90);
        Assert.InRange(music.soundTrack[0].volume, 0.79f, 0.85f);

        // Starting another track cross-fades: both sit near half after 60 frames, and after 150
        // the old one has stopped.
        MusicTrigger(MusicTriggerScript.tAction.Start, 1);
        Engine.Run(60);
        Assert.InRange(music.soundTrack[0].volume, 0.3f, 0.5f);
        Assert.InRange(music.soundTrack[1].volume, 0.3f, 0.5f);
        Engine.Run(90);
        Assert.False(music.soundTrack[0].isPlaying);
        Assert.True(music.soundTrack[1].isPlaying);

        // Stop fades the named track out and stops it within 150 frames.
        MusicTrigger(MusicTriggerScript.tAction.Stop, 1);
        Engine.Run(150);
        Assert.False(music.soundTrack[1].isPlaying);

        MusicTrigger(MusicTriggerScript.tAction.Start, 0);
        Engine.Run(30);
        // StopAll stops a track still fading in within three frames.
        MusicTrigger(MusicTriggerScript.tAction.StopAll, 0);
        Engine.Run(3);
        Assert.False(music.soundTrack[0].isPlaying);
    }

    static MusicControllerScript Music()
    {
        GameObject music = new GameObject("_MusicController");
        MusicControllerScript controller = music.AddComponent<MusicControllerScript>();
        controller.soundTrack = new List<AudioSource> { music.AddComponent<AudioSource>(), music.AddComponent<AudioSource>() };
        controller.soundTrack.ForEach(track => track.volume = 0.8f);
        return controller;
    }

    static void MusicTrigger(MusicTriggerScript.tAction action, int track)
    {
        MusicTriggerScript trigger = Trigger("MusicTrigger", 0, 0).gameObject.AddComponent<MusicTriggerScript>();
        trigger.triggerAction = action;
        trigger.trackNumber = track;
    }

    [Fact]
    public void BossHiveWeakPointAndSporeCycle()
    {
        // One bullet empties the hive's 10 HP; hitCount 1 lets a single destroyed weak point end
        // the boss.
        HiveControllerScript hive = Trigger("Hive", -5, 0).gameObject.AddComponent<HiveControllerScript>();
        hive.HP = 10;
        BossMoveControllerScript boss = Trigger("Boss", 5, 0).gameObject.AddComponent<BossMoveControllerScript>();
        boss.gameObject.AddComponent<Animator>();
        boss.hitCount = 1;
        GameObject spore = new GameObject("Spore");
        spore.AddComponent<Rigidbody2D>();
        spore.AddComponent<CircleCollider2D>().isTrigger = true;
        spore.AddComponent<SporeControllerScript>().moveSpeed = 10;
        GameObject weakPoint = new GameObject("WeakPoint");
        weakPoint.AddComponent<CircleCollider2D>().isTrigger = true;
        weakPoint.AddComponent<Animator>();
        WeakPointControllerScript point = weakPoint.AddComponent<WeakPointControllerScript>();
        point.connectedHive = hive.gameObject;
        point.bossBody = boss.gameObject;
        point.sporePrefab = Engine.Prefab(spore);
        // The spore prefab and one-second preparation time give the open point a spore cycle,
        // expected to be over, with no spore left, after 100 frames.
        point.sporePrepearingTime = 1;
        GameObject bullet = Level.Bullet();

        // A closed weak point lets the bullet fly on, and the closed boss stops it.
        Object shot = Object.Instantiate(bullet, weakPoint.transform.position, Quaternion.identity);
        Engine.Run(3);
        Assert.Equal(100, point.HP);
        Assert.True(shot);
        Engine.Run(30);
        Assert.False(shot);

        // Emptying the hive opens the weak point and lets bullets pass the boss.
        Object.Instantiate(bullet, hive.transform.position, Quaternion.identity);
        Engine.Run(3);
        Assert.Equal(0, hive.HP);
        Assert.True(point.isOpened);
        Assert.True(boss.bulletTranperent);

        // After 100 frames the hive is refilled, the point shut and the boss solid again.
        Engine.Run(100);
        Assert.Equal(10, hive.HP);
        Assert.False(point.isOpened);
        Assert.False(boss.bulletTranperent);
        Assert.False(GameObject.Find("Spore(Clone)"));

        // The hive is emptied again so the point is open for ten shots, two frames apart so each
        // bullet is handled before the next.
        Object.Instantiate(bullet, hive.transform.position, Quaternion.identity);
        Engine.Run(3);
        for (int i = 0; i < 10; i++)
        {
            Object.Instantiate(bullet, weakPoint.transform.position, Quaternion.identity);
            Engine.Run(2);
        }
        // The weak point's script and collider are destroyed while its object stays; the boss
        // plays its death and BossDeath is saved.
        Assert.False(point);
        Assert.Empty(weakPoint.GetComponents<CircleCollider2D>());
        Assert.True(boss.GetComponent<Animator>().GetBool("Death"));
        Assert.Equal(1, PlayerPrefs.GetInt("BossDeath"));
    }

    [Fact]
    public void ObeliskTriggersStartTheAnimationAndTheEnding()
    {
        // The body's entry sets ObeliskAnim on the camera's animator, and that trigger then
        // destroys itself.
        CameraScript camera = Level.MainCamera();
        new GameObject("Steamworks").AddComponent<Steamworks>();
        ObeliskAnimTrigger animTrigger = Trigger("ObeliskAnim", 0, 0).gameObject.AddComponent<ObeliskAnimTrigger>();
        Body(0, 0);
        Engine.Run(3);
        Assert.True(camera.GetComponent<Animator>().GetBool("ObeliskAnim"));
        Assert.False(animTrigger);

        // Entering the obelisk loads level 3 and grants the ending achievement.
        Trigger("Obelisk", 0, 0).gameObject.AddComponent<ObeliskControllerScript>();
        Engine.Run(3);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(new[] { "ACHIEVEMENT_THE_END" }, SteamClient.achievements);
    }

    [Fact]
    public void ShipEngineSoundsAndTheLadderSwingsOpen()
    {
        ShipEngineSoundStarterScript ship = new GameObject("Ship").AddComponent<ShipEngineSoundStarterScript>();
        ship.engineSound = ship.gameObject.AddComponent<AudioSource>();
        ShipLaderScript ladder = Level.Box("Ladder", 0, 0, 0.2f, 2).gameObject.AddComponent<ShipLaderScript>();
        GameObject mark = new GameObject("LadderTrigger");
        mark.tag = "ShipLadderTrigger";
        // The ladder is expected to destroy this tagged marker within 60 frames while it swings.
        mark.transform.position = new Vector3(0.3f, 0, 0);
        Engine.Run(60);
        Assert.True(ship.engineSound.isPlaying);
        Assert.False(mark);
        // About -18 degrees after 60 frames with its collider still on, about -27 after 40 more
        // with the collider removed.
        Assert.InRange(ladder.transform.eulerAngles.z, -18.1f, -17.9f);
        Assert.NotEmpty(ladder.gameObject.GetComponents<BoxCollider2D>());
        Engine.Run(40);
        Assert.InRange(ladder.transform.eulerAngles.z, -27.4f, -26.9f);
        Assert.Empty(ladder.gameObject.GetComponents<BoxCollider2D>());
    }

    [Fact]
    public void ResolutionIsAskedAndAFollowerTracksTheCamera()
    {
        // The resolution object is expected to set 1280 by 720 full screen within its first frame.
        new GameObject("Resolution").AddComponent<Resulution>();
        CameraScript camera = Level.MainCamera();
        camera.transform.position = new Vector3(5, 3, -10);
        alignToCamera follower = new GameObject("Background").AddComponent<alignToCamera>();
        follower.transform.position = new Vector3(0, 0, 2);
        Engine.Frame(Step);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.True(Screen.fullScreen);
        camera.transform.position = new Vector3(7, -1, -10);
        Engine.Frame(Step);
        // The follower copies the camera's x and y each frame and keeps its own z of 2.
        Assert.Equal(new Vector3(7, -1, 2), follower.transform.position);
    }

    [Fact]
    public void DeleteSaveQuestionWipesOnYesAndOnlyClosesOnNo()
    {
        // The saved HaveGun shows whether the save was wiped; GetInt gives 0 for a missing key.
        PlayerPrefs.SetInt("HaveGun", 1);
        deleteSaveQuestionScript question = new GameObject("Question").AddComponent<deleteSaveQuestionScript>();
        Engine.Frame(Step);
        Assert.Contains(GUI.labels, label => label.text == "Delete saved data? ( Y / N )");
        // N closes the question and leaves saved data alone; Y closes it and deletes it.
        Tap("N");
        Assert.False(question);
        Assert.Equal(1, PlayerPrefs.GetInt("HaveGun"));

        question = new GameObject("Question").AddComponent<deleteSaveQuestionScript>();
        Engine.Frame(Step);
        Tap("Y");
        Assert.False(question);
        Assert.Equal(0, PlayerPrefs.GetInt("HaveGun"));
    }

    [Fact]
    public void EachAchievementReachesSteamOnce()
    {
        Steamworks steam = new GameObject("Steamworks").AddComponent<Steamworks>();
        string[] names = { "ACHIEVEMENT_GET_GUN", "ACHIEVEMENT_OVERHEAT", "ACHIEVEMENT_OXYGEN", "ACHIEVEMENT_RED_AND_DODGY", "ACHIEVEMENT_THE_END" };
        // Each achievement is asked for twice, but SteamClient lists every call, so one entry each
        // shows Steamworks skips achievements already set.
        foreach (string name in names)
        {
            steam.GetAchievementToPlayer(name);
            steam.GetAchievementToPlayer(name);
        }
        Assert.Equal(names, SteamClient.achievements);
    }

    /// <summary>
    /// List.Find gives null when no label has the text, so a missing label fails its caller with a
    /// NullReferenceException instead of an assert message.
    /// </summary>
    static GUI.DrawnLabel Label(string text)
    {
        return GUI.labels.Find(label => label.text == text);
    }
}
