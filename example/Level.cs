using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the example level in code, joined as its scene would join it: ground, a gun, a snake
/// and lava to the right of the player.
/// </summary>
public static class Level
{
    public const int Number = 1;
    public const int GroundLayer = 8;
    public const int FireDeathLayer = 9;
    public const int O2DeathLayer = 10;

    public static void Build()
    {
        MainCamera();
        new GameObject("Steamworks").AddComponent<Steamworks>();
        new GameObject("EnemyDataSender").AddComponent<GameSteamStats>();
        GameObject music = new GameObject("_MusicController");
        music.AddComponent<MusicControllerScript>().soundTrack = new List<AudioSource> { music.AddComponent<AudioSource>(), music.AddComponent<AudioSource>() };
        new GameObject("Version").AddComponent<VersionHelperScript>();

        Player(0, 1);
        Box("Ground", 3.5f, -0.5f, 17, 1).gameObject.layer = GroundLayer;
        Box("Lava", 14, -0.5f, 4, 1).gameObject.layer = FireDeathLayer;
        BoxCollider2D gun = Box("Gun", 2, 0.25f, 0.5f, 0.5f);
        gun.isTrigger = true;
        gun.gameObject.tag = "Gun";
        Snake(8, 0.3f);
    }

    public static CameraScript MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        return camera.AddComponent<CameraScript>();
    }

    /// <summary>
    /// The player, 0.8 wide and 1 high around (x, y), with the bullet and menu prefabs.
    /// </summary>
    public static ManControllerScript Player(float x, float y)
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(x, y, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        player.AddComponent<Animator>();
        ManControllerScript man = player.AddComponent<ManControllerScript>();
        man.landigSound = player.AddComponent<AudioSource>();
        man.deathSound = player.AddComponent<AudioSource>();
        man.lowO2 = player.AddComponent<AudioSource>();
        man.gunPickUpSound = player.AddComponent<AudioSource>();
        man.shotSound = player.AddComponent<AudioSource>();
        man.groundCheck = Child(player, "GroundCheck", 0, -0.5f);
        man.bulletMarker = Child(player, "BulletMarker", -0.6f, 0);
        man.Low02Cinematic = new GameObject("Low02Cinematic");
        man.Low02Cinematic.SetActive(false);
        man.LowO2Effect = new GameObject("LowO2Effect");
        man.LowO2Effect.SetActive(false);
        man.whatIsGround = 1 << GroundLayer;
        man.whatIsFireDeath = 1 << FireDeathLayer;
        man.whatIsO2Death = 1 << O2DeathLayer;

        man.BulletPrefab = Bullet();

        GameObject menu = new GameObject("InGameMenu");
        menu.AddComponent<MenuControllerScript>().menuItems = new List<string> { "Resume", "Restart", "Main menu" };
        man.inGameMenuPrefab = Engine.Prefab(menu);
        return man;
    }

    /// <summary>
    /// The bullet prefab: a small trigger on a kinematic body, tagged Bullet.
    /// </summary>
    public static GameObject Bullet()
    {
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<Rigidbody2D>().isKinematic = true;
        CircleCollider2D bulletCollider = bullet.AddComponent<CircleCollider2D>();
        bulletCollider.radius = 0.1f;
        bulletCollider.isTrigger = true;
        bullet.AddComponent<BulletControlScript>();
        return Engine.Prefab(bullet);
    }

    /// <summary>
    /// A snake that stands on a flat box 0.2 high under (x, y) and is hit, and bites, with a trigger
    /// circle of radius 0.3 around it.
    /// </summary>
    public static MonsterControllerScript Snake(float x, float y)
    {
        BoxCollider2D snake = Box("Snake", x, y, 1, 0.2f);
        snake.center = new Vector2(0, -0.2f);
        snake.gameObject.tag = "Monster";
        snake.gameObject.AddComponent<Rigidbody2D>();
        CircleCollider2D bite = snake.gameObject.AddComponent<CircleCollider2D>();
        bite.radius = 0.3f;
        bite.isTrigger = true;
        snake.gameObject.AddComponent<Animator>();
        MonsterControllerScript monster = snake.gameObject.AddComponent<MonsterControllerScript>();
        monster.monsterDeathSound = snake.gameObject.AddComponent<AudioSource>();
        return monster;
    }

    public static BoxCollider2D Box(string name, float x, float y, float width, float height)
    {
        GameObject box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0);
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        return collider;
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = new Vector3(x, y, 0);
        return child;
    }
}
