/*
 * Builds each scene's objects in code and wires their fields. Register gives Engine one builder
 * per index: the menu at 0 and the same level builder at 1 and 2, so the two levels differ only in
 * Engine.scene. Each builder clears the buttons table and refills the static fields that Program
 * reads to print a snapshot and to press buttons. Templates for later copies are made inactive
 * through Prefab, so they get no messages or physics and are not found by tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as Unity would load them: scene 0 is the menu, scenes 1 and 2 are levels.
/// Every prefab and piece of art is a blank placeholder object.
/// </summary>
public static class Scenes
{
    // The menu's named buttons, each calling its method as a Unity Button would.
    public static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
    /// <summary>
    /// Parent of the three menu panels; its last child is printed as the one in front.
    /// </summary>
    public static Transform canvas;
    public static LevelButton[] levelButtons;
    public static GameObject player, carrier, carrierTurret, goal, target, turret, launcher, outIn, hangar, money, consol, arrow, needle, cam;
    public static Slider healthBar, bombBar;

    public static void Register()
    {
        Engine.scenes = new Action[] { Menu, Level, Level };
    }

    /// <summary>
    /// Adds a circle collider only when radius is positive, so the default 0 leaves an object that
    /// never triggers.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", float radius = 0)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        if (radius > 0)
        {
            made.AddComponent<Collider2D>().radius = radius;
        }
        return made;
    }

    /// <summary>
    /// Inactive at the origin; copies made by Instantiate come out active at the given place.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", float radius = 0)
    {
        GameObject prefab = Make(name, 0, 0, tag, radius);
        prefab.SetActive(false);
        return prefab;
    }

    static void Menu()
    {
        buttons.Clear();
        canvas = new GameObject("Canvas").transform;
        // Panels join the canvas in this order, so MainPanel, added last, starts in front.
        MenuButton levels = Panel("LevelPanel").gameObject.AddComponent<MenuButton>();
        Transform back = Panel("BackPanel");
        MenuButton main = Panel("MainPanel").gameObject.AddComponent<MenuButton>();
        levels.backPannel = back;
        main.backPannel = back;
        // Levels and Back both call GoToFront, on the level panel and the main panel, which share
        // BackPanel.
        buttons["Levels"] = levels.GoToFront;
        buttons["Back"] = main.GoToFront;
        buttons["Exit"] = main.Exit;
        levelButtons = new LevelButton[2];
        for (int level = 1; level <= 2; level++)
        {
            LevelButton button = Make("Level" + level, 0, 0).AddComponent<LevelButton>();
            button.level = level;
            button.image = button.gameObject.AddComponent<Image>();
            // Program.Shown prints a button as locked or unlocked by comparing its image colour
            // with these two.
            button.locked = new Color(0.5f, 0.5f, 0.5f, 1);
            button.unlocked = new Color(0, 1, 0, 1);
            // The key is the object name, so the commands are press Level1 and press Level2.
            buttons[button.gameObject.name] = button.LoadLevel;
            levelButtons[level - 1] = button;
        }
    }

    static Transform Panel(string name)
    {
        Transform panel = new GameObject(name).transform;
        panel.parent = canvas;
        return panel;
    }

    static void Level()
    {
        // No names are added, so in a level every press command reports a missing button.
        buttons.Clear();
        GameObject boom = Prefab("Boom", "Boom"), wreck = Prefab("Wreck", "Wreck");
        // Each projectile gets one target tag. The player's Bullet and the carrier's
        // FriendlyBullet take EnemyPlane, Beam takes Turret, and EnemyBullet and Missile take
        // Player.
        GameObject bullet = Projectile("Bullet", boom, "EnemyPlane");
        GameObject enemyBullet = Projectile("EnemyBullet", boom, "Player");
        GameObject friendlyBullet = Projectile("FriendlyBullet", boom, "EnemyPlane");
        GameObject beam = Projectile("Beam", boom, "Turret");
        GameObject missile = Projectile("Missile", boom, "Player");
        // The missile's damage is 2, while every other projectile keeps the 1 set in Projectile.
        // It also gets a BasicPlaneFollow on Player at speed 5, turn 2.
        missile.GetComponent<MissleExplode>().damage = 2;
        Follower(missile, 5, 2);
        GameObject bomb = Prefab("Bomb", "Bomb", 1);
        // Enemy plane template: radius 1, following Player at speed 4, turn 2, with Wreck as its
        // death effect. The hangar below gets it as its only available plane.
        GameObject enemy = Prefab("EnemyPlane", "EnemyPlane", 1);
        Follower(enemy, 4, 2);
        Die(enemy, wreck);

        cam = Make("Camera", 0, 0);
        Camera camera = cam.AddComponent<Camera>();
        CamFollow follow = cam.AddComponent<CamFollow>();
        healthBar = Make("HealthBar", 0, 0).AddComponent<Slider>();
        bombBar = Make("BombBar", 0, 0).AddComponent<Slider>();

        // The carrier starts at the origin together with the player, tagged FriendlyPlane with a
        // radius 2 collider. Its follow target is set to the player below.
        carrier = Make("Circinae", 0, 0, "FriendlyPlane", 2);
        BasicPlaneFollow2 carrierFly = carrier.AddComponent<BasicPlaneFollow2>();
        carrier.AddComponent<Rigidbody2D>();
        carrierFly.turnSpeed = 100;
        carrierFly.flySpeed = 2;
        carrierTurret = Turret("CircinaeTurret", 0, -3, friendlyBullet);
        carrierTurret.GetComponent<BasicTurret>().PlayerTurret = true;

        player = Make("Player", 0, 0, "Player", 1);
        playerFly fly = player.AddComponent<playerFly>();
        PlayerShoot shoot = player.AddComponent<PlayerShoot>();
        PlayerDie die = player.AddComponent<PlayerDie>();
        PlayerEnterExit enterExit = player.AddComponent<PlayerEnterExit>();
        BasicBeamGun beamGun = player.AddComponent<BasicBeamGun>();
        player.AddComponent<GunManager>();
        TerrainSpawner terrain = player.AddComponent<TerrainSpawner>();
        fly.rb = player.AddComponent<Rigidbody2D>();
        carrierFly.target = player.transform;
        fly.turnSpeed = 3;
        fly.flySpeed = 8;
        fly.MinSpeed = 3;
        fly.MaxSpeed = 15;
        fly.scrollSpeed = 1;
        fly.cam = camera;
        follow.target = player.transform;
        follow.cam = camera;
        follow.zoom = true;
        follow.sizeMult = 0.05f;
        follow.minSize = 8;
        follow.maxSize = 20;
        shoot.projectile = bullet;
        shoot.projectileSpeed = 30;
        // Both fire points are the player's own transform, so shots start at its centre.
        shoot.Fire1 = player.transform;
        shoot.Fire2 = player.transform;
        shoot.maxBombs = 3;
        shoot.bombReload = 2;
        shoot.slider = bombBar;
        shoot.bombPrefab = bomb;
        beamGun.projectile = beam;
        beamGun.projectileSpeed = 30;
        beamGun.Fire = player.transform;
        die.healthBar = healthBar;
        die.maxHealth = 10;
        die.repairTime = 5;

        // The enemy turret gets the Turret tag and a radius 1 collider here, since Turret gives it
        // neither. Beam's Turret target tag therefore matches it, and the turret can overlap.
        turret = Turret("Turret", 60, 10, enemyBullet);
        turret.tag = "Turret";
        turret.AddComponent<Collider2D>().radius = 1;
        launcher = Make("Launcher", 70, -15);
        BasicShoot launch = launcher.AddComponent<BasicShoot>();
        launch.Firepoint = launcher.transform;
        launch.projectile = missile;
        launch.timeBetweenShot = 6;
        // The warehouse is the goal, 80 units to the right. Its destructible list holds the turret
        // and the launcher, and it is handed the carrier and the radar arrow.
        goal = Make("Warehouse", 80, 0, "Untagged", 3);
        BombDestructable warehouse = Bombable(goal, 100);
        warehouse.goal = true;
        warehouse.Circinae = carrier.transform;
        warehouse.destructible = new List<GameObject> { turret, launcher };
        target = Make("Depot", 40, -10, "Untagged", 2);
        Bombable(target, 20).destructible = new List<GameObject>();
        enterExit._playerFly = fly;
        enterExit.player = player.transform;
        enterExit.Circinae = carrier;
        enterExit.goal = warehouse;

        // The raider is placed active at (30, 20) rather than copied from a template, and uses
        // OutInManuver instead of BasicPlaneFollow.
        outIn = Make("Raider", 30, 20, "EnemyPlane", 1);
        OutInManuver manuver = outIn.AddComponent<OutInManuver>();
        manuver.flySpeed = 5;
        manuver.turnSpeed = 2;
        manuver.swingTime = 3;
        manuver.swing = 1;
        manuver.tagToFollow = "Player";
        Die(outIn, wreck);
        hangar = Make("Hangar", 60, 30);
        PlaneHangar planes = hangar.AddComponent<PlaneHangar>();
        // The hangar's only available plane is the inactive enemy template; currentPlanes starts
        // empty, with maxPlanes 2.
        planes.avaliblePlanes = new List<GameObject> { enemy };
        planes.currentPlanes = new List<GameObject>();
        planes.maxPlanes = 2;
        planes.minTimeBetween = 3;

        money = Make("Money", 0, 0, "MoneyManager");
        // The Text is added and handed to MoneyManager; Program.Shown prints $0 while its text is
        // still null.
        money.AddComponent<MoneyManager>().text = money.AddComponent<Text>();
        consol = Make("Consol", 0, 0);
        Consol console = consol.AddComponent<Consol>();
        console.text = consol.AddComponent<Text>();
        console.goal = warehouse;
        arrow = Make("RadarArrow", 0, 0);
        SonarArrow sonar = arrow.AddComponent<SonarArrow>();
        sonar.goal = goal.transform;
        sonar.player = player.transform;
        sonar.rotSpeed = 200;
        sonar.rb = arrow.AddComponent<Rigidbody2D>();
        warehouse.arrow = sonar;
        // The object's transform stays the plain Transform from its constructor. The added
        // RectTransform becomes the Speedometer's rect, and Program.Shown reads the needle angle
        // from it.
        needle = Make("Speedometer", 0, 0);
        Speedometer speedometer = needle.AddComponent<Speedometer>();
        speedometer.player = fly;
        speedometer.rect = needle.AddComponent<RectTransform>();

        terrain.cam = camera;
        terrain.SpawnDist = 0.5f;
        terrain.pastBlocks = new List<Vector2>();
        // Four spawn blocks, each with objects of id 0, 1 and 2, all sharing one two-item list of
        // inactive Terrain-tagged templates.
        terrain.currentBlocks = new SpawnBlock[4];
        List<GameObject> scenery = new List<GameObject> { Prefab("Tree", "Terrain"), Prefab("Rock", "Terrain") };
        for (int index = 0; index < 4; index++)
        {
            terrain.currentBlocks[index] = new SpawnBlock
            {
                objs = new[] { new SpawnObj { id = 0 }, new SpawnObj { id = 1 }, new SpawnObj { id = 2 } },
                prefabs = scenery
            };
        }
    }

    /// <summary>
    /// Builds an inactive projectile tagged with its own name. It gets a 0.3 collider, a
    /// Rigidbody2D, and damage 1 against the one target tag.
    /// </summary>
    static GameObject Projectile(string name, GameObject boom, string target)
    {
        GameObject projectile = Prefab(name, name, 0.3f);
        projectile.AddComponent<Rigidbody2D>();
        MissleExplode explode = projectile.AddComponent<MissleExplode>();
        explode.targets = new List<string> { target };
        explode.boomEffect = boom;
        explode.damage = 1;
        return projectile;
    }

    static void Follower(GameObject flier, float speed, float turn)
    {
        BasicPlaneFollow follow = flier.AddComponent<BasicPlaneFollow>();
        follow.flySpeed = speed;
        follow.turnSpeed = turn;
        follow.tagToFollow = "Player";
    }

    static void Die(GameObject plane, GameObject wreck)
    {
        BasicPlaneDie die = plane.AddComponent<BasicPlaneDie>();
        die.health = 2;
        die.maxHealth = 2;
        die.healTime = 5;
        die.value = 50;
        die.deathEffect = wreck;
    }

    /// <summary>
    /// Builds a turret with a Rigidbody2D but no collider or tag: turn speed 200, shootInterval 2,
    /// projectile speed 750, firing from its own centre.
    /// </summary>
    static GameObject Turret(string name, float x, float y, GameObject bullet)
    {
        GameObject made = Make(name, x, y);
        BasicTurret gun = made.AddComponent<BasicTurret>();
        made.AddComponent<Rigidbody2D>();
        gun.turnSpeed = 200;
        gun.shootInterval = 2;
        gun.bulletPrefab = bullet;
        gun.projectileSpeed = 750;
        gun.firePoint = made.transform;
        return made;
    }

    static BombDestructable Bombable(GameObject building, int value)
    {
        BombDestructable bombable = building.AddComponent<BombDestructable>();
        bombable.value = value;
        return bombable;
    }
}
