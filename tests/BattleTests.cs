/*
 * Plays the skirmish level through the scripted host: each test but the hit-chance one starts the
 * game, presses the skirmish button and loads LevelScene, then drives input by screen position and
 * frame count and checks the grid, fleets, ship stats, movement, enemy turns, weapons and scene
 * effects. Tiles are addressed by column and row on a grid 36 wide, and ships are reached through
 * the tile they stand on. Several tests end by requiring Engine.Errors to be empty, which
 * Debug.LogException fills, so an exception logged in any frame fails them.
 */
using System.Linq;
using Assets.Scripts.Level;
using Assets.Scripts.Level.Enums;
using Assets.Scripts.Level.Enums.SystemEnums;
using Assets.Scripts.Level.ObjectAttributes;
using Assets.Scripts.Level.SpawnObjectFactories;
using Assets.Scripts.Level.SpawnObjects;
using Assets.Scripts.Level.SpawnObjects.ShipObjects;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// The test stops here unless the skirmish button has led to LevelScene within three frames.
    /// </summary>
    private static void Battle()
    {
        Game.Start();
        Game.Run("send GUI SkirmishButton", "frames 3");
        Assert.Equal("LevelScene", Application.loadedLevelName);
    }

    /// <summary>
    /// Tiles are stored row by row, so the index is row * Width + column; with a width of 36,
    /// Tile(3, 20) is GridTiles[723].
    /// </summary>
    private static GridTile Tile(int column, int row) { return GridSpawner.Instance.GridTiles[row * GridSpawner.Instance.Width + column]; }

    /// <summary>
    /// ShipOnGrid is null on an empty tile, so callers that read a component from the result expect
    /// a ship to stand there.
    /// </summary>
    private static GameObject ShipAt(int column, int row) { return Tile(column, row).ShipOnGrid; }

    /// <summary>
    /// The world point goes through the main camera to screen coordinates, then button 0 is held
    /// for one frame and let go, which the scripts running in that frame see as a click.
    /// </summary>
    private static void ClickOn(Vector3 position)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(position);
        Game.Run("mouse 0 down", "frames 1", "mouse 0 up");
    }

    [Fact]
    public void GridHasItsTilesNeighboursAndToggles()
    {
        Battle();
        var tiles = GridSpawner.Instance.GridTiles;
        // 2592 tiles are 36 columns by 72 rows.
        Assert.Equal(2592, tiles.Count);
        var tile = Tile(3, 2);
        // Tile(3, 2) sits at index 2 * 36 + 3 = 75, with its centre at x = column and z = -row.
        Assert.Equal(2 * 36 + 3, tile.IndexTest);
        Assert.Equal(new Vector3(3, 0, -2), tile.Center);
        Assert.NotNull(tile.GetComponent<BoxCollider>());
        // The lists are compared in order. Corners have three neighbours, top-edge tile 10 has
        // five and inner tiles have eight. Tile 0 lists right, below and below-right, while tile
        // 35 at the other end of the row lists left, below and below-left.
        Assert.Equal(new[] { 1, 36, 37 }, tiles[0].NeighboorsIndex);
        Assert.Equal(new[] { 34, 71, 70 }, tiles[35].NeighboorsIndex);
        Assert.Equal(new[] { 2557, 2520, 2521 }, tiles[2556].NeighboorsIndex);
        Assert.Equal(5, tiles[10].NeighboorsIndex.Count);
        Assert.Equal(new[] { 37, 0, 1, 72, 73 }, tiles[36].NeighboorsIndex);
        Assert.Equal(8, tile.NeighboorsIndex.Count);
        // Pressing G hides the grid, which is checked on one tile's MeshRenderer.
        Game.Run("key G down", "frames 1", "key G up");
        Assert.False(tile.GetComponent<MeshRenderer>().enabled);

        // A second, separate GridManager builds its own 3 by 2 HexGrid on its first frame; taking
        // the last HexGrid found relies on the new one being listed after the scene's.
        var manager = new GameObject("Manager").AddComponent<GridManager>();
        manager.Square = (GameObject)Resources.Load("Square");
        manager.gridWidth = 3;
        manager.gridHeight = 2;
        Game.Run("frames 1");
        var own = GameObject.FindObjectsOfType<GameObject>().Where(g => g.name == "HexGrid").Last();
        Assert.Equal(6, own.transform.childCount);
        // Child 5 is column 2 of row 1, so the same x = column, z = -row layout puts it at (2, 0,
        // -1).
        Assert.Equal(new Vector3(2, 0, -1), own.transform.GetChild(5).position);
    }

    [Fact]
    public void FleetsSpawnWithAttributesFromTheTables()
    {
        Battle();
        var ships = GlobalControler.Instance.AllShipsOnGrid;
        // The side sets the tag, the layer (9 for players, 11 for enemies) and whether ShipAI is
        // added.
        Assert.Equal(38, ships.Count(s => s.tag == "Player"));
        Assert.Equal(36, ships.Count(s => s.tag == "Enemy"));
        Assert.All(ships.Where(s => s.tag == "Enemy"), s => { Assert.NotNull(s.GetComponent<ShipAI>()); Assert.Equal(11, s.layer); });
        Assert.All(ships.Where(s => s.tag == "Player"), s => { Assert.True(s.GetComponent<ShipGridPlacement>().IsPlayer); Assert.Equal(9, s.layer); });
        // The frigate on column 3, row 20 is the reference ship for the stats below, which come
        // from the ship tables for its hull and systems.
        var frigate = ShipAt(3, 20);
        Assert.Equal("HF_Model(Clone)", frigate.name);
        Assert.Equal(ShipDirection.East, frigate.GetComponent<ShipGridPlacement>().ShipDir);
        Assert.Same(Tile(3, 20), frigate.GetComponent<ShipGridPlacement>().OnTile);
        var sa = frigate.GetComponent<ShipAttributes>();
        Assert.Equal(80, sa.TotalSpace);
        Assert.Equal(15, sa.StructuralHits);
        Assert.Equal(15, sa.ShieldFacingStrength);
        Assert.Equal(5, sa.ArmorFacingStrength);
        Assert.Equal(new[] { 2, 4, 6, 4 }, new[] { sa.FullComputerHP, sa.FullDriveHP, sa.FullFuelCellTypeHP, sa.FullShieldHP });
        // Speed is a computed float, so it is compared to three decimal places.
        Assert.Equal(7.9, sa.FullShipSpeed, 3);
        Assert.Equal(9, sa.SelfDestructDamage);
        Assert.Equal(ExperienceEnum.Recruit, sa.ExperienceLevel);
        var beam = Assert.Single(sa.BeamWeaponsList);
        Assert.Equal(new[] { 2, 2, 8 }, new[] { beam.Size, beam.DamageMin, beam.DamageMax });
        Assert.Equal(new Vector3(12, 0, -14), GameObject.Find("HS_Model(Clone)").transform.position);
        Assert.Equal(new Vector3(15, 0, -6), GameObject.Find("tactical_planet_gaia_medium(Clone)").transform.position);
        // The station and the medium planet have fixed positions, while the other three planets
        // are only counted.
        var planets = GameObject.FindObjectsOfType<TacticalPlanet>().Where(p => p.name != "tactical_planet_gaia_medium(Clone)").ToList();
        Assert.Equal(3, planets.Count);
        // This sets a floor, not an exact number, for tiles blocked without a ship.
        Assert.True(GridSpawner.Instance.GridTiles.Count(t => t.IsObstructed && t.ShipOnGrid == null) >= 4);
    }

    [Fact]
    public void ShipAttributesFollowExperienceSpaceAndDrive()
    {
        Battle();
        // Ships are spawned straight through the tactical store, and each one is read back as the
        // last entry of AllShipsOnGrid, so this expects SpawnObject to append.
        var store = Object.FindObjectOfType<ObjectSpawner>()._tacticalStore;
        // These are experience values on both sides of each band edge: 49 is Recruit, 50 and 149
        // Regular, 150 and 499 Veteran, 500 and 999 Elite, and 1000 UltraElite, with AttackBonus
        // rising from 0 to 4 alongside them.
        var bands = new[] { 49, 50, 149, 150, 499, 500, 999, 1000 };
        var levels = bands.Select((xp, i) =>
        {
            // Stepping the second coordinate with i puts each ship on a tile of its own.
            store.SpawnObject(new Ship(30, 40 + i, "KF_Model", SideEnum.Enemy, ShipClassEnum.Cruiser, ArmorClassEnum.Organic, DriveEnum.Phasic,
                ComputerEnum.Quantum, FuelCellTypeEnum.Thorium, ShieldEnum.Class10, xp, ShipDirection.North));
            return GlobalControler.Instance.AllShipsOnGrid.Last().GetComponent<ShipAttributes>();
        }).ToList();
        Assert.Equal(new[] { ExperienceEnum.Recruit, ExperienceEnum.Regular, ExperienceEnum.Regular, ExperienceEnum.Veteran, ExperienceEnum.Veteran,
            ExperienceEnum.Elite, ExperienceEnum.Elite, ExperienceEnum.UltraElite }, levels.Select(l => l.ExperienceLevel).ToArray());
        Assert.Equal(new[] { 0, 1, 1, 2, 2, 3, 3, 4 }, levels.Select(l => l.AttackBonus).ToArray());
        Assert.Equal(4, levels.Last().DefenceBonus);
        // This hull carries no beam weapon, and the list is left null rather than empty.
        Assert.Null(levels[0].BeamWeaponsList);
        Assert.Equal(60 * 6 / 6, levels[0].ArmorFacingStrength);
        Assert.Equal(3 * 6 * 3, levels[0].SelfDestructDamage);
        Assert.Equal(5 * 3 * 10, levels[0].ShieldFacingStrength);

        // SetMandatorySystemStats works FullShipSpeed out from UsedSpace: with every system at
        // level 1, 150 used space gives 4.5 and 301 gives 6.
        var factory = new ShipFactory();
        factory.sa = levels[0];
        factory.sa.UsedSpace = 150;
        factory.SetMandatorySystemStats(1, 1, 1, 1, 1);
        Assert.Equal(4.5, factory.sa.FullShipSpeed);
        factory.sa.UsedSpace = 301;
        factory.SetMandatorySystemStats(1, 1, 1, 1, 1);
        Assert.Equal(6, factory.sa.FullShipSpeed);
    }

    [Fact]
    public void DirectionsAndRotationCostTakeTheShorterWay()
    {
        Battle();
        var grid = GridSpawner.Instance;
        var ship = ShipAt(3, 20).GetComponent<ShipGridPlacement>();
        // On this grid North runs along +column and East along +row, so Tile(9, 20), six columns
        // on from the ship, is North, and Tile(3, 25), five rows on, is East.
        Assert.Equal(ShipDirection.East, grid.GetNewDirection(ship.OnTile, Tile(3, 25)));
        Assert.Equal(ShipDirection.North, grid.GetNewDirection(ship.OnTile, Tile(9, 20)));
        Assert.Equal(ShipDirection.NorthWest, grid.GetNewDirection(ship.OnTile, Tile(9, 15)));
        Assert.Equal(ShipDirection.SouthEast, grid.GetNewDirection(ship.OnTile, Tile(1, 30)));
        // Each 45° turn costs 2, and the shorter way is taken: East to North is two steps (4),
        // East to West four (8), and North and NorthWest are one step apart either way (2).
        Assert.Equal(0, grid.CalculateRotationCost(ship, Tile(3, 25)));
        Assert.Equal(4, grid.CalculateRotationCost(ship, Tile(9, 20)));
        Assert.Equal(8, grid.CalculateRotationCost(ship, Tile(3, 10)));
        ship.ShipDir = ShipDirection.NorthWest;
        Assert.Equal(2, grid.CalculateRotationCost(ship, Tile(9, 20)));
        ship.ShipDir = ShipDirection.North;
        Assert.Equal(2, grid.CalculateRotationCost(ship, Tile(9, 15)));
    }

    [Fact]
    public void SelectingAPlayerShipMarksReachableTilesAndMovesIt()
    {
        Battle();
        var ship = ShipAt(3, 20);
        var sa = ship.GetComponent<ShipAttributes>();
        // Clicking the ship selects its tile, shows the left frame with its class and marks the
        // tiles it can reach.
        ClickOn(ship.transform.position);
        Assert.Same(Tile(3, 20), GridSpawner.SelectedGrid);
        Assert.True(GameObject.Find("LeftFrame").activeSelf);
        Assert.Equal("FRIGATE", Game.Text("TacticalGUI/LeftFrame/FriendlyShipLabel"));
        // Cost is distance plus turning. Tile(3, 26) lies six rows straight ahead, so its cost of
        // 6 is within a speed of 7.9; Tile(3, 29) at nine rows is out of reach, and Tile(3, 22)
        // holds another player ship. Tile(7, 21) costs √17 for four columns and one row, plus 2
        // for one turn.
        Assert.True(Tile(3, 26).IsValidGrid);
        Assert.Equal(6, Tile(3, 26).CostToGetTo);
        Assert.Equal("valid", Tile(3, 26).renderer.material.name);
        Assert.False(Tile(3, 29).IsValidGrid);
        Assert.False(Tile(3, 22).IsValidGrid);
        Assert.True(Tile(7, 21).IsValidGrid);
        Assert.Equal(Mathf.Sqrt(17) + 2, Tile(7, 21).CostToGetTo, 3);

        // Hovering over an enemy, with no click, opens the right frame, and moving the pointer
        // five units off the grid hides the second child of TacticalGUI again.
        Input.mousePosition = Camera.main.WorldToScreenPoint(ShipAt(5, 60).transform.position);
        Game.Run("frames 1");
        Assert.True(GameObject.Find("RightFrame").activeSelf);
        Input.mousePosition = Camera.main.WorldToScreenPoint(Tile(0, 60).Center + Vector3.left * 5);
        Game.Run("frames 1");
        Assert.False(GameObject.Find("TacticalGUI").transform.GetChild(1).gameObject.activeSelf);

        ClickOn(Tile(5, 24).Center);
        // After the move order the speed left is 7.9 - √20 - 2 ≈ 1.43, with √20 for two columns
        // and four rows and 2 for the turn to NorthEast.
        Assert.Equal(7.9 - Mathf.Sqrt(20) - 2, sa.ActualShipSpeed, 3);
        Assert.Equal(ShipDirection.NorthEast, ship.GetComponent<ShipGridPlacement>().ShipDir);
        // Giving the order clears the reachable tiles at once.
        Assert.Empty(GridSpawner.Instance.ValidTiles);
        Game.Run("frames 3");
        // Thrust is above half while the ship flies and back to about half once it rests, the last
        // check being to one decimal place.
        Assert.True(ship.GetComponentInChildren<SGT_Thruster>().ThrusterThrottle > 0.5f);
        Game.Run("frames 20");
        // The ship ends 0.1 above the grid plane on the target tile, and the blocked mark moves
        // from the old tile to the new one.
        Assert.Equal(new Vector3(5, 0.1f, -24), ship.transform.position);
        Assert.Same(Tile(5, 24), ship.GetComponent<ShipGridPlacement>().OnTile);
        Assert.True(Tile(5, 24).IsObstructed);
        Assert.False(Tile(3, 20).IsObstructed);
        Assert.Null(Tile(3, 20).ShipOnGrid);
        Assert.Equal(0.5f, ship.GetComponentInChildren<SGT_Thruster>().ThrusterThrottle, 1);

        // Clicking the moved ship again clears the selection; selecting another ship and pressing
        // button 1 clears it too, along with its reachable tiles and the first child of
        // TacticalGUI.
        ClickOn(ship.transform.position);
        Assert.Null(GridSpawner.SelectedGrid);
        ClickOn(ShipAt(5, 20).transform.position);
        Assert.Same(Tile(5, 20), GridSpawner.SelectedGrid);
        Game.Run("mouse 1 down", "frames 1", "mouse 1 up");
        Assert.Null(GridSpawner.SelectedGrid);
        Assert.False(Tile(5, 25).IsValidGrid);
        Assert.False(GameObject.Find("TacticalGUI").transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AShipWhoseLastTurnIsLeftToItselfArrivesOnItsTile()
    {
        Battle();
        // At 0.017 per frame instead of the 0.1 start value, the move spreads over many frames,
        // and 200 are run for the ship to finish it on its own.
        Time.deltaTime = 0.017f;
        var ship = ShipAt(5, 20);
        ClickOn(ship.transform.position);
        // GridTiles[870] is row 24, column 6 (870 = 24 * 36 + 6).
        ClickOn(GridSpawner.Instance.GridTiles[870].Center);
        Game.Run("frames 200");
        Assert.Same(GridSpawner.Instance.GridTiles[870], ship.GetComponent<ShipGridPlacement>().OnTile);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASelectedShipFacingAnEnemyFiresItsBeamWhenTheEnemyIsPressed()
    {
        Battle();
        // The enemy on column 3, row 62 lies forty rows on, straight East of the ship on row 22.
        var ship = ShipAt(3, 22);
        var enemy = ShipAt(3, 62);
        ClickOn(ship.transform.position);
        ClickOn(enemy.transform.position);
        Game.Run("frames 1");
        var beam = Object.FindObjectOfType<Beam>();
        Assert.NotNull(beam);
        Assert.Same(enemy.transform, beam.GetComponent<ProjectileMove>().target);
        // The facing nearest the shooter is taken before firing, since it is the one expected to
        // drop.
        var front = enemy.GetComponentsInChildren<ShieldFacing>().OrderBy(f => Vector3.Distance(f.transform.position, ship.transform.position)).First();
        Game.Run("frames 100");
        // A destroyed object compares equal to null, so this checks that the beam is gone once it
        // has struck.
        Assert.True(beam == null);
        Assert.True(front.shieldFacingStrenght < 15);
        // The shooter's own facings all stay at the full 15.
        Assert.Equal(15, ship.GetComponentsInChildren<ShieldFacing>().Min(f => f.shieldFacingStrenght));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Ends the player's turn and runs single frames until the turn comes back, stopping after 3000
    /// so that an AI that never finishes fails the assertion instead of hanging.
    /// </summary>
    private static void RunEnemyTurn()
    {
        Game.Run("send GlobalControler TurnEnd");
        for (int i = 0; i < 3000 && !GlobalControler.Instance.PlayerMove; i++) Engine.Frame();
        Assert.True(GlobalControler.Instance.PlayerMove);
    }

    [Fact]
    public void EnemyTurnMovesTheEnemyAndHandsTheTurnBack()
    {
        Battle();
        var player = ShipAt(3, 20).GetComponent<ShipAttributes>();
        // Speed is spent down to 1 beforehand to show that the new turn restores the full 7.9.
        player.ActualShipSpeed = 1;
        var before = GlobalControler.Instance.AllShipsOnGrid.Where(s => s.tag == "Enemy").Select(s => s.transform.position).ToList();
        RunEnemyTurn();
        var after = GlobalControler.Instance.AllShipsOnGrid.Where(s => s.tag == "Enemy").ToList();
        // More than 20 enemies must end with a larger z, that is, a lower row closer to the player
        // fleet. Zip pairs ships by their position in AllShipsOnGrid, so that order must not
        // change over the turn.
        Assert.True(after.Zip(before, (s, p) => s.transform.position.z > p.z).Count(x => x) > 20);
        // Each enemy has used up most of its speed, with less than 2 left.
        Assert.All(after, s => Assert.True(s.GetComponent<ShipAttributes>().ActualShipSpeed < 2));
        Assert.Equal(7.9, player.ActualShipSpeed, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnemiesInReachMoveToRangeTurnAndFire()
    {
        Battle();
        // A speed of 40 lets enemies that start around row 60 reach the player ships near row 20.
        foreach (var s in GlobalControler.Instance.AllShipsOnGrid.Where(s => s.tag == "Enemy"))
            s.GetComponent<ShipAttributes>().FullShipSpeed = 40;
        var shields = GlobalControler.Instance.AllShipsOnGrid.Where(s => s.tag == "Player").SelectMany(s => s.GetComponentsInChildren<ShieldFacing>()).ToList();
        RunEnemyTurn();
        Game.Run("frames 60");
        Assert.Contains(shields, f => f.shieldFacingStrenght < 15);
        var ai = Object.FindObjectOfType<KatraxiAI>();
        // ShipPicker ends on the last index, so the AI went through every one of its ships.
        Assert.Equal(ai.FriendlyShips.Count - 1, ai.ShipPicker);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AiPicksTheWeakestTargetInReachAndTheTileAtWeaponRange()
    {
        Battle();
        var ai = Object.FindObjectOfType<KatraxiAI>();
        var enemy = ShipAt(5, 60);
        // The AI is given its ship and target list by hand. Of the two ships weakened to shield 1,
        // (4, 22) is expected, which is also the nearer one to the enemy at (5, 60).
        ai.EnemyShip = enemy;
        ai.EnemyShips = GlobalControler.Instance.AllShipsOnGrid.Where(s => s.tag == "Player").ToList();
        ShipAt(9, 22).GetComponent<ShipAttributes>().ActualShieldHP = 1;
        ShipAt(4, 22).GetComponent<ShipAttributes>().ActualShieldHP = 1;
        ai.RequestTarget();
        Assert.Same(ShipAt(4, 22), ai.Target);

        var grid = GridSpawner.Instance;
        var from = enemy.GetComponent<ShipGridPlacement>();
        var target = ShipAt(5, 22).GetComponent<ShipGridPlacement>();
        grid.ValidTiles.AddRange(new[] { Tile(5, 50), Tile(5, 39), Tile(5, 45) });
        // Moving from row 60 toward a target on row 22, Tile(5, 39) is chosen over 45 and 50.
        // CalculateOptimal empties ValidTiles, so the list is filled again, and from 50, 45 and 47
        // it then picks 45, the row nearest the target.
        Assert.Same(Tile(5, 39), GridValidator.Instance.CalculateOptimal(from, target));
        Assert.Empty(grid.ValidTiles);
        grid.ValidTiles.AddRange(new[] { Tile(5, 50), Tile(5, 45), Tile(5, 47) });
        Assert.Same(Tile(5, 45), GridValidator.Instance.CalculateOptimal(from, target));
    }

    [Fact]
    public void HitChanceFallsByBandsWithGaps()
    {
        // Distance and chance pair up in order: 3 gives 1, 6 gives 0.9, 7 gives 0.8, and so on up
        // to 40 giving 0.2, while 6.5 falls between the 6 and 7 bands and gives 0. No battle is
        // needed for this static method.
        Assert.Equal(new[] { 1f, 0.9f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f, 0.3f, 0.2f, 0f },
            new[] { 3f, 6f, 7f, 12f, 13f, 18f, 19f, 24f, 40f, 6.5f }.Select(Beam.CalcChance));
    }

    [Fact]
    public void WeaponTraitsChangeDamageCostAndSize()
    {
        Battle();
        // The traits are flags set before the first frame, in which the weapons apply them, so
        // beam damage 10 becomes 13, with a cost of 30 and a size of 6.
        var beam = Object.Instantiate((GameObject)Resources.Load("BeamProjectile")).GetComponent<Beam>();
        beam.xd = 0;
        beam.damage = 10;
        beam.HV = beam.SM = beam.PD = true;
        beam.AP = beam.EV = true;
        var missile = Object.Instantiate((GameObject)Resources.Load("Missile")).GetComponent<Missile>();
        missile.ECCM = missile.NR = missile.HA = missile.FST = missile.OV = true;
        var torpedo = Object.Instantiate((GameObject)Resources.Load("Torpedo"));
        // The torpedo is given the enemy cruiser as its target before that frame.
        torpedo.GetComponent<ProjectileMove>().target = ShipAt(3, 62).transform;
        var t = torpedo.GetComponent<Torpedo>();
        t.EG = t.SH = true;
        Game.Run("frames 1");
        Assert.Equal(13, beam.damage);
        Assert.Equal(new[] { 30, 6 }, new[] { beam.cost, beam.size });
        // With all five traits on, the missile's damage, cost, size, hit points and speed are 9,
        // 22, 2, 8 and 18, with speed cut to an int for the comparison.
        Assert.Equal(new[] { 9, 22, 2, 8, 18 }, new[] { missile.damage, missile.cost, missile.size, missile.hitPoints, (int)missile.GetComponent<ProjectileMove>().speed });
        Assert.Equal(new[] { 60, 12 }, new[] { t.cost, t.size });
    }

    [Fact]
    public void LaunchersFireVolleysOfVisibleAndHiddenModels()
    {
        Battle();
        var cruiser = ShipAt(3, 62);
        var target = ShipAt(3, 20);
        var missiles = cruiser.GetComponentInChildren<MissileLauncher>();
        missiles.target = target.transform;
        // Sixteen frames of open fire give six missiles, only two with a visible renderer, and
        // leave 1 in the launcher's ammo.
        missiles.openFire = true;
        Game.Run("frames 16");
        var fired = Object.FindObjectsOfType<Missile>();
        Assert.Equal(6, fired.Length);
        Assert.Equal(2, fired.Count(m => m.GetComponent<Renderer>().enabled));
        Assert.Equal(1, missiles.ammo);
        var torpedoes = cruiser.GetComponentInChildren<TorpedoLauncher>();
        // The call fires four torpedoes whose destroyTime is the 5 passed in; at 0.1 per frame, 60
        // more frames add up to 6, past that time.
        torpedoes.fireTorpedo(target, 5);
        Game.Run("frames 8");
        var torps = Object.FindObjectsOfType<Torpedo>();
        Assert.Equal(4, torps.Length);
        Assert.All(torps, tp => Assert.Equal(5, tp.GetComponent<ProjectileLifeTime>().destroyTime));
        Game.Run("frames 60");
        Assert.Empty(Object.FindObjectsOfType<Torpedo>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ProjectilesDamageFacingsAndAttributes()
    {
        Battle();
        var target = ShipAt(3, 20);
        var facing = target.GetComponentsInChildren<ShieldFacing>()[0];
        var armour = target.GetComponentsInChildren<ArmorFacing>()[0];
        Assert.Equal(15, facing.shieldFacingStrenght);
        Assert.Equal(2.5f, armour.armorFacingStrenght);
        var beam = Object.Instantiate((GameObject)Resources.Load("BeamProjectile"));
        beam.GetComponent<Beam>().xd = 0;
        beam.GetComponent<Beam>().damage = 5;
        // Each projectile is placed two units above its target for one frame and only then moved
        // onto it, with a further frame for the hit to register.
        beam.transform.position = facing.transform.position + Vector3.up * 2;
        Game.Run("frames 1");
        beam.transform.position = facing.transform.position;
        Game.Run("frames 1");
        // 15 less the beam's 5 gives 10.
        Assert.Equal(10, facing.shieldFacingStrenght);
        Game.Run("frames 1");
        // The hit effect sets the radial factor and a "_Pos_0" vector on the facing's material,
        // and the vector is read back by the key "#" plus its property ID.
        Assert.True(facing.renderer.material.GetFloat("_RadialFactor") > 0);
        Assert.NotEqual(default(Vector4), facing.renderer.material.GetVector("#" + Shader.PropertyToID("_Pos_0")));
        Assert.True(beam == null);

        var missile = Object.Instantiate((GameObject)Resources.Load("Missile"));
        missile.GetComponent<Missile>().damage = 4;
        missile.transform.position = armour.transform.position + Vector3.up * 2;
        Game.Run("frames 1");
        // The missile's collision with the armour facing is delivered by hand through SendMessage;
        // its 4 damage against 2.5 leaves 0 and switches the facing's collider off.
        armour.GetComponent<ArmorFacing>().SendMessage("OnCollisionEnter", new Collision { collider = missile.GetComponent<Collider>() });
        Game.Run("frames 1");
        Assert.Equal(0, armour.armorFacingStrenght);
        Assert.False(armour.GetComponent<Collider>().enabled);

        var station = GameObject.Find("HS_Model(Clone)").GetComponent<Attributes>();
        // With ecm set to 60, the 30-damage missile still hits the station, leaving its shield at
        // 70, and the missile is destroyed.
        station.ecm = 60;
        var hit = Object.Instantiate((GameObject)Resources.Load("Missile"));
        hit.GetComponent<Missile>().damage = 30;
        hit.transform.position = station.transform.position + Vector3.up * 3;
        Game.Run("frames 1");
        hit.transform.position = station.transform.position;
        Game.Run("frames 1");
        Assert.Equal(70, station.shieldHealth);
        Assert.True(hit == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SceneDecorationsBehaveAsTheirCodeSays()
    {
        Battle();
        var camera = Camera.main.transform;
        var starfield = Object.FindObjectOfType<RotateStarfield>();
        // A pointer on the right edge pans the camera toward +x, reaching between 18 and 20 in ten
        // frames, and scrolling by -0.1 then brings x below 16.
        Input.mousePosition = new Vector3(Screen.width - 1, Screen.height / 2, 0);
        Game.Run("frames 10");
        Assert.True(camera.position.x > 18 && camera.position.x <= 20);
        Game.Run("scroll -0.1", "frames 10");
        Assert.True(camera.position.x < 16);
        // The starfield follows the camera's position and holds 100 particles.
        Assert.Equal(camera.position, starfield.transform.position);
        Assert.Equal(100, starfield.particleSystem.particleCount);
        var music = Game.Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Assert.Equal("battle_1", music.clip.name);
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // The Print key takes a screenshot into Game.DataPath; the stub writes an empty file, so
        // only the presence of a .png is checked.
        Game.Run("key Print down", "frames 1", "key Print up");
        Assert.NotEmpty(System.IO.Directory.GetFiles(Game.DataPath, "*.png"));
        var label = Object.FindObjectsOfType<Billboard>().First();
        // Billboards turn their labels to 90° about x, checked to one decimal place.
        Assert.Equal(90, label.transform.eulerAngles.x, 1);
        // An explosion rotates within two frames and destroys itself within ten more.
        var explosion = Object.Instantiate((GameObject)Resources.Load("Explosion"));
        Game.Run("frames 2");
        Assert.NotEqual(Quaternion.identity, explosion.transform.rotation);
        Game.Run("frames 10");
        Assert.True(explosion == null);
        var ring = Object.Instantiate((GameObject)Resources.Load("ring_1_small")).GetComponent<FreezeRotation>();
        // FreezeRotation holds the rotation given to init in world space, even after the ring is
        // parented to the camera.
        ring.init(Quaternion.Euler(0, 0, 20));
        ring.transform.parent = camera;
        Game.Run("frames 1");
        Assert.Equal(Quaternion.Euler(0, 0, 20), ring.transform.rotation);
    }
}
