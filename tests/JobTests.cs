/*
 * Drives the example's scenes through the engine's frame loop, setting the static Input state the
 * way a player would and reading the results back through the objects that Scenes registers,
 * PlayerPrefs and counts of tagged objects. Each test begins with Open, which clears saved values
 * and input before loading a scene, so no test sees money or level progress left by another. Time
 * passes only through Wait or Engine.Run, so each timed assertion is placed on one side of an
 * event, such as 1.9 and 2.9 seconds on either side of the launch. Aim, Heading and Count turn
 * positions and objects into numbers an assert can check.
 */
using System;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job the game does, then the rules the jobs rest on, run through the example's
/// scenes and the stand-in's frame loop with input given as a player gives it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Clears saved values, the quit flag and the mouse before loading, then runs one frame so the
    /// scene has updated once before any assert.
    /// </summary>
    static void Open(int scene)
    {
        // Without this, keys such as HighestLevel, CurrentLevel and Money would carry over from
        // the previous test. The level select test expects HighestLevel to be 1 on a fresh start.
        PlayerPrefs.DeleteAll();
        Application.quitRequested = false;
        // Puts the mouse back at 400,300, because tests move it (to 400,500 to turn the player
        // upward, to 800,600 to zoom) and a leftover position would change headings and zoom.
        Input.mousePosition = new Vector3(400, 300, 0);
        Scenes.Register();
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Rounds seconds divided by the frame time to a whole frame count, so a wait is exact to half
    /// a frame. If deltaTime were 0.02, Wait(1.9f) would run 95 frames.
    /// </summary>
    static void Wait(float seconds) => Engine.Run((int)Math.Round(seconds / Time.deltaTime));

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// The z Euler angle in degrees, from 0 to 360. A player turned toward a mouse straight above
    /// it reads about 90.
    /// </summary>
    static float Heading(GameObject o) => o.transform.rotation.eulerAngles.z;

    // How closely an axis points at a place: 1 straight at it, -1 straight away.
    static float Aim(Vector3 axis, GameObject from, GameObject to)
    {
        // Only x and y count; z is dropped by the Vector2 casts. For example, an axis of (1,0) and
        // a target at (3,4) from the origin give a direction of (0.6,0.8) and an aim of 0.6. A
        // threshold of 0.9 allows about 26 degrees off the line and 0.95 about 18, assuming the
        // axis is a unit vector such as transform.up.
        Vector2 direction = (Vector2)to.transform.position - (Vector2)from.transform.position;
        direction.Normalize();
        return axis.x * direction.x + axis.y * direction.y;
    }

    /// <summary>
    /// Runs frames until the bomb bar shows at least one loaded bomb. It then moves the player onto
    /// the target, presses space and runs two frames for the drop and its effects.
    /// </summary>
    static void Bomb(GameObject target)
    {
        while (Scenes.bombBar.value < 1)
        {
            Engine.Frame();
        }
        Scenes.player.transform.position = target.transform.position;
        Input.keys.Add("space");
        Engine.Run(2);
    }

    /// <summary>
    /// Turns off the carrier's turret, which aims at the raider (see the launcher test), so it
    /// cannot change the enemy planes a test is measuring.
    /// </summary>
    static void Quiet()
    {
        Scenes.carrierTurret.GetComponent<BasicTurret>().enabled = false;
    }

    [Fact]
    public void LevelSelectUnlocksTheFirstLevelAndLoadsIt()
    {
        Open(0);
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        // Each button is checked against its own locked and unlocked colours, not against fixed
        // values.
        Assert.Equal(Scenes.levelButtons[0].unlocked, Scenes.levelButtons[0].image.color);
        Assert.Equal(Scenes.levelButtons[1].locked, Scenes.levelButtons[1].image.color);
        // Calls the button's handler directly, as a click would. The scene change is only visible
        // after the next frame.
        Scenes.buttons["Level1"]();
        Engine.Frame();
        Assert.Equal(1, Engine.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void ALockedLevelDoesNotLoad()
    {
        Open(0);
        // Level2 stays locked because HighestLevel is 1. CurrentLevel reads 0, the GetInt default
        // for a missing key.
        Scenes.buttons["Level2"]();
        Engine.Frame();
        Assert.Equal(0, Engine.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void MenuPanelComesToTheFrontAndExitQuits()
    {
        Open(0);
        Scenes.buttons["Levels"]();
        // Index 2 is the last child, which draws on top, and BackPanel sits just below it.
        Assert.Equal("LevelPanel", Scenes.canvas.GetChild(2).gameObject.name);
        Assert.Equal("BackPanel", Scenes.canvas.GetChild(1).gameObject.name);
        Scenes.buttons["Exit"]();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PlayerLaunchesFromTheCarrierThatFliesAwayThenBack()
    {
        Open(1);
        playerFly fly = Scenes.player.GetComponent<playerFly>();
        // At 1.9 seconds the player is still docked at the carrier's position. One second later it
        // is flying and more than 5 units away, so the launch falls between those two times.
        Wait(1.9f);
        Assert.False(fly.enabled);
        Assert.Equal(Scenes.carrier.transform.position, Scenes.player.transform.position);
        Wait(1);
        Assert.True(fly.enabled);
        Assert.True(Vector3.Distance(Scenes.carrier.transform.position, Scenes.player.transform.position) > 5);
        Wait(8);
        // Eight seconds later the carrier's up axis points nearly straight away from the player
        // (below -0.9), and six seconds after that it points back toward the player.
        Assert.True(Aim(Scenes.carrier.transform.up, Scenes.carrier, Scenes.player) < -0.9f);
        Wait(6);
        Assert.True(Aim(Scenes.carrier.transform.up, Scenes.carrier, Scenes.player) > 0.9f);
    }

    [Fact]
    public void PlayerTurnsTowardTheMouseAndTheWheelKeepsSpeedInRange()
    {
        Open(1);
        playerFly fly = Scenes.player.GetComponent<playerFly>();
        // Waits 2.1 seconds so the launch is over and playerFly is enabled.
        Wait(2.1f);
        float y = Scenes.player.transform.position.y;
        // The mouse moves 200 pixels above its starting point, so the player should turn to about
        // 90 degrees and climb more than 5 units in 1.5 seconds.
        Input.mousePosition = new Vector3(400, 500, 0);
        Wait(1.5f);
        Assert.InRange(Heading(Scenes.player), 85, 95);
        Assert.True(Scenes.player.transform.position.y > y + 5);
        // A scroll of plus or minus 100 goes far beyond the speed range, so a single frame must
        // clamp flySpeed to MaxSpeed and then to MinSpeed.
        Input.mouseScrollDelta = new Vector2(0, 100);
        Engine.Frame();
        Assert.Equal(fly.MaxSpeed, fly.flySpeed);
        Input.mouseScrollDelta = new Vector2(0, -100);
        Engine.Frame();
        Assert.Equal(fly.MinSpeed, fly.flySpeed);
    }

    [Fact]
    public void SpeedometerTurnsFiveDegreesEachUnitOfSpeed()
    {
        Open(1);
        Wait(2.1f);
        float before = Scenes.needle.GetComponent<RectTransform>().rotation.eulerAngles.z;
        Input.mouseScrollDelta = new Vector2(0, 2);
        Engine.Run(2);
        // Two units of speed at five degrees each turn the needle 10 degrees lower. The +360 and
        // %360 wrap the value, so a starting angle of 5 is expected to become 355. The match is to
        // 2 decimal places.
        Assert.Equal((before - 10 + 360) % 360, Scenes.needle.GetComponent<RectTransform>().rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void CameraFollowsThePlayerAndZoomsOutWithTheMouse()
    {
        Open(1);
        Wait(2.5f);
        Camera camera = Scenes.cam.GetComponent<Camera>();
        Vector3 player = Scenes.player.transform.position;
        // The camera sits on the player's x and y at z -10, and its size is 8 while the mouse is
        // at 400,300.
        Assert.Equal(new Vector3(player.x, player.y, -10), Scenes.cam.transform.position);
        Assert.Equal(8, camera.orthographicSize);
        // Moving the mouse 300 pixels right gives a size of about 15, and the 800,600 corner gives
        // exactly 20.
        Input.mousePosition = new Vector3(700, 300, 0);
        Engine.Frame();
        Assert.Equal(15, camera.orthographicSize, 1);
        Input.mousePosition = new Vector3(800, 600, 0);
        Engine.Frame();
        Assert.Equal(20, camera.orthographicSize);
    }

    [Fact]
    public void ClickFiresBothGunsAndSpaceDropsALoadedBomb()
    {
        Open(1);
        // By 6.5 seconds the bomb bar has filled to 3.
        Wait(6.5f);
        Assert.Equal(3, Scenes.bombBar.value);
        // Holding the mouse and pressing space in the same frame fires both guns and drops a bomb
        // together.
        Input.mouseDown = true;
        Input.keys.Add("space");
        Engine.Frame();
        Assert.Equal(2, Count("Bullet"));
        Vector2 velocity = GameObject.FindGameObjectWithTag("Bullet").GetComponent<Rigidbody2D>().velocity;
        // The bullet's velocity projected onto the player's right axis equals projectileSpeed, so
        // the shot travels along that axis.
        Assert.Equal(Scenes.player.GetComponent<PlayerShoot>().projectileSpeed, velocity.x * Scenes.player.transform.right.x + velocity.y * Scenes.player.transform.right.y, 2);
        Assert.Equal(1, Count("Bomb"));
        Assert.Equal(2, Scenes.bombBar.value);
    }

    [Fact]
    public void SpaceWithNoBombLoadedDropsNone()
    {
        Open(1);
        // Right after Open no bomb is loaded yet, so space must do nothing.
        Input.keys.Add("space");
        Engine.Frame();
        Assert.Equal(0, Count("Bomb"));
    }

    [Fact]
    public void AProjectileHitsItsTargetWithABoom()
    {
        Open(1);
        // An enemy bullet spawned on the player costs 1 health, leaves one Boom and removes
        // itself.
        Object.Instantiate(Scenes.turret.GetComponent<BasicTurret>().bulletPrefab, Scenes.player.transform.position, Quaternion.identity);
        Engine.Run(2);
        Assert.Equal(9, Scenes.healthBar.value);
        Assert.Equal(1, Count("Boom"));
        Assert.Equal(0, Count("EnemyBullet"));
    }

    [Fact]
    public void AProjectilePassesThroughATagNotInItsTargets()
    {
        Open(1);
        // The player's own bullet spawned on the carrier stays alive and makes no Boom.
        Object.Instantiate(Scenes.player.GetComponent<PlayerShoot>().projectile, Scenes.carrier.transform.position, Quaternion.identity);
        Engine.Run(2);
        Assert.Equal(1, Count("Bullet"));
        Assert.Equal(0, Count("Boom"));
    }

    [Fact]
    public void PlayerHealthStartsFullDropsAndRepairs()
    {
        Open(1);
        Assert.Equal(10, Scenes.healthBar.value);
        Assert.Equal(10, Scenes.healthBar.maxValue);
        // After 5.1 seconds at full health the value stays at 10 rather than going past the
        // maximum. After losing 3 it repairs one point, from 7 to 8, in the next 5.1 seconds.
        Wait(5.1f);
        Assert.Equal(10, Scenes.healthBar.value);
        Scenes.player.GetComponent<PlayerDie>().changeHealth(-3);
        Assert.Equal(7, Scenes.healthBar.value);
        Wait(5.1f);
        Assert.Equal(8, Scenes.healthBar.value);
    }

    [Fact]
    public void EnemyPlaneHealsUpToItsMaxAndDiesPayingItsValue()
    {
        Open(1);
        Quiet();
        BasicPlaneDie plane = Scenes.outIn.GetComponent<BasicPlaneDie>();
        // The raider starts with 2 health. It heals one point in about 5 seconds and then holds at
        // 2.
        plane.ChangeHealth(-1);
        Assert.Equal(1, plane.health);
        Wait(5.1f);
        Assert.Equal(2, plane.health);
        Wait(5.1f);
        Assert.Equal(2, plane.health);
        plane.ChangeHealth(-2);
        Engine.Frame();
        // Unity's overloaded == treats a destroyed object as null. The frame before it lets the
        // destroy take effect.
        Assert.True(Scenes.outIn == null);
        Assert.Equal(1, Count("Wreck"));
        Assert.Equal("$50", Scenes.money.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void MoneyShowsAndSavesEveryChange()
    {
        Open(1);
        // Money starts at 0 because prefs were cleared, so a change of 25 shows as $25 and is
        // saved at once.
        Scenes.money.GetComponent<MoneyManager>().ChangeMoney(25);
        Assert.Equal("$25", Scenes.money.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(25, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void EnemyFliersChaseAndTheRaiderSwingsOutAndIn()
    {
        Open(1);
        Quiet();
        // The raider faces the player at 2.9 seconds, has turned away one second later (below 0),
        // and faces the player again 2.5 seconds after that.
        Wait(2.9f);
        Assert.True(Aim(Scenes.outIn.transform.right, Scenes.outIn, Scenes.player) > 0.9f);
        Wait(1);
        Assert.True(Aim(Scenes.outIn.transform.right, Scenes.outIn, Scenes.player) < 0);
        Wait(2.5f);
        Assert.True(Aim(Scenes.outIn.transform.right, Scenes.outIn, Scenes.player) > 0.9f);
        // A fresh copy of the hangar's first plane type, placed 10 units above the player, is
        // facing the player within 2 seconds.
        GameObject plane = Object.Instantiate(Scenes.hangar.GetComponent<PlaneHangar>().avaliblePlanes[0], Scenes.player.transform.position + new Vector3(0, 10, 0), Quaternion.identity);
        Wait(2);
        Assert.True(Aim(plane.transform.right, plane, Scenes.player) > 0.9f);
    }

    [Fact]
    public void LauncherTurretAndBeamGunFire()
    {
        Open(1);
        // The first missile appears by 6.1 seconds and the second by 12.1.
        Wait(6.1f);
        Assert.Equal(1, Count("Missile"));
        Wait(6);
        Assert.Equal(2, Count("Missile"));
        Assert.True(Aim(Scenes.turret.transform.up, Scenes.turret, Scenes.player) > 0.9f);
        Assert.True(Count("EnemyBullet") > 0);
        Assert.True(Aim(Scenes.carrierTurret.transform.up, Scenes.carrierTurret, Scenes.outIn) > 0.9f);
        // In the same frame, a click produces one Beam whose speed equals the beam gun's
        // projectileSpeed.
        Input.mouseDown = true;
        Engine.Frame();
        Assert.Equal(1, Count("Beam"));
        Vector2 velocity = GameObject.FindGameObjectWithTag("Beam").GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(Scenes.player.GetComponent<BasicBeamGun>().projectileSpeed, Vector3.Distance(velocity, new Vector3(0, 0, 0)), 2);
    }

    [Fact]
    public void APlayerTurretWithNoEnemyLeftStopsFiring()
    {
        Open(1);
        // Setting maxPlanes to 0 stops new planes. Every existing EnemyPlane is then destroyed,
        // and six seconds later no FriendlyBullet may remain.
        Scenes.hangar.GetComponent<PlaneHangar>().maxPlanes = 0;
        Wait(7.1f);
        Array.ForEach(GameObject.FindGameObjectsWithTag("EnemyPlane"), plane => Object.Destroy(plane));
        Wait(6);
        Assert.Equal(0, Count("FriendlyBullet"));
    }

    [Fact]
    public void HangarKeepsUpToMaxPlanesEachALittleFaster()
    {
        Open(1);
        Quiet();
        PlaneHangar hangar = Scenes.hangar.GetComponent<PlaneHangar>();
        // No plane is out by 2.9 seconds, two are out by 14.9, and each flies at a speed between
        // 4.1 and 4.9.
        Wait(2.9f);
        Assert.Empty(hangar.currentPlanes);
        Wait(12);
        Assert.Equal(2, hangar.currentPlanes.Count);
        Assert.All(hangar.currentPlanes, plane => Assert.InRange(plane.GetComponent<BasicPlaneFollow>().flySpeed, 4.1f, 4.9f));
    }

    [Fact]
    public void ADestroyedPlaneFreesItsPlaceInTheHangar()
    {
        Open(1);
        Quiet();
        PlaneHangar hangar = Scenes.hangar.GetComponent<PlaneHangar>();
        Wait(15);
        // After the first plane is destroyed, the hangar is back at two planes within 7.5 seconds.
        // ReferenceEquals is used because the overloaded == would treat the destroyed plane as
        // null.
        GameObject lost = hangar.currentPlanes[0];
        Object.Destroy(lost);
        Wait(7.5f);
        Assert.Equal(2, hangar.currentPlanes.Count);
        Assert.DoesNotContain(hangar.currentPlanes, plane => ReferenceEquals(plane, lost));
    }

    [Fact]
    public void TerrainFillsTheBlocksAroundTheLookPointOnce()
    {
        Open(1);
        // After 0.1 seconds no block origin repeats, every current block's origin is in
        // pastBlocks, and each block has three Terrain objects inside the 50 by 50 square above
        // and to the right of its origin.
        Wait(0.1f);
        TerrainSpawner terrain = Scenes.player.GetComponent<TerrainSpawner>();
        int blocks = terrain.pastBlocks.Count;
        Assert.Equal(blocks, terrain.pastBlocks.Distinct().Count());
        Assert.All(terrain.currentBlocks, block => Assert.Contains(block.blockOrigin, terrain.pastBlocks));
        GameObject[] scenery = GameObject.FindGameObjectsWithTag("Terrain");
        Assert.Equal(3 * blocks, scenery.Length);
        Assert.All(scenery, o => Assert.Contains(terrain.pastBlocks, origin => o.transform.position.x >= origin.x && o.transform.position.x <= origin.x + 50
            && o.transform.position.y >= origin.y && o.transform.position.y <= origin.y + 50));
        // Another frame without moving the player must add no scenery, so a block is filled only
        // once.
        Engine.Frame();
        Assert.Equal(3 * blocks, Count("Terrain"));
    }

    [Fact]
    public void BombsPayAndRemoveATargetAndTheGoalTurnsTheRadarHome()
    {
        Open(1);
        // The plain target pays 20. The goal pays 100 more, which gives the total of 120. Bombing
        // the goal marks it destroyed but keeps its object, removes the turret and launcher, and
        // points the radar arrow at the carrier.
        Bomb(Scenes.target);
        Assert.True(Scenes.target == null);
        Assert.Equal(20, PlayerPrefs.GetInt("Money"));
        BombDestructable goal = Scenes.goal.GetComponent<BombDestructable>();
        Bomb(Scenes.goal);
        Assert.True(goal.baseDestroyed);
        Assert.True(Scenes.goal != null);
        Assert.True(Scenes.turret == null && Scenes.launcher == null);
        Assert.Same(Scenes.carrier.transform, Scenes.arrow.GetComponent<SonarArrow>().goal);
        Assert.Equal(120, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void ConsoleGivesTheBriefingThenTheReturnOrder()
    {
        Open(1);
        UnityEngine.UI.Text text = Scenes.consol.GetComponent<UnityEngine.UI.Text>();
        // The console text changes only when the goal is bombed.
        Assert.StartsWith("Condor.", text.text);
        Bomb(Scenes.goal);
        Assert.StartsWith("Return to the Circinae.", text.text);
    }

    [Fact]
    public void RadarArrowStaysOnThePlayerAndPointsAtTheGoal()
    {
        Open(1);
        // After 3 seconds the arrow sits on the player and its up axis is within about 18 degrees
        // of the goal.
        Wait(3);
        Assert.Equal(Scenes.player.transform.position, Scenes.arrow.transform.position);
        Assert.True(Aim(Scenes.arrow.transform.up, Scenes.arrow, Scenes.goal) > 0.95f);
    }

    [Fact]
    public void LandingOnTheCarrierAfterTheGoalUnlocksTheNextLevel()
    {
        // Starts from the menu so that CurrentLevel is set by the Level1 button, as it is in play.
        Open(0);
        Scenes.buttons["Level1"]();
        Wait(2.1f);
        Bomb(Scenes.goal);
        // Placing the carrier 2.5 units above the player counts as touching it. After the goal is
        // bombed, one frame is enough to raise HighestLevel to 2.
        Scenes.carrier.transform.position = Scenes.player.transform.position + new Vector3(0, 2.5f, 0);
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevel"));
        Wait(1);
        Assert.InRange(Heading(Scenes.player), 80, 100);
        // The scene is still 1 at 3.98 seconds after the touch, and the next frame returns to the
        // menu scene.
        Wait(2.98f);
        Assert.Equal(1, Engine.scene);
        Engine.Frame();
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void TouchingTheCarrierBeforeTheGoalFallsEndsNothing()
    {
        Open(1);
        Wait(2.5f);
        // The same touch before the goal is bombed does nothing. Five seconds later the level is
        // still loaded and overide is still false.
        Scenes.carrier.transform.position = Scenes.player.transform.position + new Vector3(0, 2.5f, 0);
        Wait(5);
        Assert.Equal(1, Engine.scene);
        Assert.False(Scenes.player.GetComponent<playerFly>().overide);
    }
}
