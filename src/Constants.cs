/*
 * Gathers the game's shared enums for rewards, power-ups, player states, track cells and
 * directions, segment spawn spots, obstacle kinds, coin removal and menu states. It also holds the
 * Resources paths of the environment tile prefabs. No enum here sets explicit values, so each
 * member's integer is its position counted from 0. Inserting or reordering members therefore
 * changes every later value. The path strings are const, so their text is inlined wherever they
 * are used.
 */
using UnityEngine;


/// <summary>
/// none is member 0, so a RewardType field left unassigned reads as none.
/// </summary>
public enum RewardType
{
    none,
    basicCoins,
    basicGem,
    basicBounus,
    basicRez,
    doubleCoins
}

/// <summary>
/// CoinMultiplier is 0, so an unassigned PowerUpType reads as CoinMultiplier; ChristmasPresent, the
/// tenth member, is 9.
/// </summary>
public enum PowerUpType
{
    CoinMultiplier,
    Magnet,
    ScoreMultiplier,
    DailyTaskLetter,
    Random,
    MonthlyCollectable,
    MysteryBox,
    DoubleJump,
    Helmet,
    ChristmasPresent
}

/// <summary>
/// Dead is 0 and is what a new PlayerState field holds; Grinding, the last of ten, is 9.
/// </summary>
public enum PlayerState
{
    Dead,
    Running,
    Flying,
    Halfpipe,
    OnHill,
    MegaRamp,
    DeathRocket,
    BoostHelicopter,
    BoostHelicopterStart,
    Grinding
}

/// <summary>
/// Obstacle is 0, so it is also the value of a death reason never set.
/// </summary>
public enum PlayerDeathReason
{
    Obstacle,
    QuitToMainMenu
}

/// <summary>
/// Twenty-nine cell types numbered 0 to 28, from StartTile to TutorialEnd; a member added before
/// TutorialEnd shifts its value.
/// </summary>
public enum enCellType
{
    StartTile,
    Run,
    Hill_Down,
    Mega_Ramp,
    Mega_Ramp_Start,
    Half_Pipe,
    Half_Pipe_End,
    AreaTransition,
    Small_Bridge,
    Tunnel_Start,
    Tunnel,
    Bridge,
    Bridge_Left_Lane,
    Bridge_Right_Lane,
    Bridge_Middle_Lane,
    Bridge_Two_Lane,
    Broken_Bridge,
    Broken_Bridge_Center,
    Broken_Bridge_Left,
    Broken_Bridge_Right,
    RoadBridge,
    Park_Gate,
    Park_Underpass_End,
    Underpass_Start,
    City_Underpass_End,
    Underpass_Tile,
    City_Bridge_Start,
    City_Bridge_End,
    TutorialEnd
}

/// <summary>
/// None is the last member, value 6, so an unassigned enCellDir reads as North, not None.
/// </summary>
public enum enCellDir
{
    North,
    East,
    West,
    South,
    NorthSouth,
    EastWest,
    None
}

/// <summary>
/// NewYork, value 0, is the only named member and also the default.
/// </summary>
public enum enCellTheme
{
    NewYork
}
/// <summary>
/// Default is 0 and so is also the value of a sub-theme never set.
/// </summary>
public enum enCellSubTheme
{
    Default,
    City,
    Park,
    Tutorial
}

/// <summary>
/// Six members, from STRAIGHT at 0 to OFFICE_END at 5.
/// </summary>
public enum AGCellType
{
    STRAIGHT,
    BALCONY,
    DECLINE,
    OFFICE_START,
    OFFICE_INNER,
    OFFICE_END
}

/// <summary>
/// Twelve locations numbered 0 to 11; Anywhere is 0 and thus also the default.
/// </summary>
public enum SegmentSpawnLoc
{
    Anywhere,
    City,
    Park,
    Glider,
    Glider2,
    Boost,
    GliderOrBoost,
    TransitionFromCity,
    TransitionFromPark,
    TransitionGeneric,
    GliderStart,
    Tutorial
}
/// <summary>
/// Forty-five obstacle kinds, BUS at 0 through BENDY_BUS_2_FIVE at 44; the semicolon after the
/// closing brace is allowed and has no effect.
/// </summary>
public enum AGObstacleType
{
    BUS,
    BUS_MINI,
    BENDY_BUS,
    BENDY_BUS_2,
    SAFE_BUS,
    BOLLARD,
    PIPE,
    PIPE_LONG,
    PIPE_CHOCK,
    RAMP,
    SPRING_PLATFORM,
    GRIND_SECTION,
    GRIND_SECTION_HIGH,
    GRIND_SECTION_UP,
    GRIND_SECTION_DOWN,
    GRIND_SECTION_LEFT_RIGHT,
    GRIND_SECTION_RIGHT_LEFT,
    GRIND_SECTION_LEFT_RIGHT_HIGH,
    GRIND_SECTION_RIGHT_LEFT_HIGH,
    ROAD_SIGN,
    TAXI,
    TRAFFIC_CALM_MID,
    TRAFFIC_CALM_SIDE,
    TRAFFIC_CALM_SIDE_MIRROR,
    AMERICAN_FOOTBALLER,
    BANANA,
    BURGER,
    COFFEE_DEAD,
    COFFEE_WAVING,
    ROAD_WORKS,
    TREX,
    FAT_MAN,
    FENCE,
    FENCE_JUMP,
    FENCE_DUCK,
    ARROW_DUCK,
    GRIND_SECTION_LEFT_RIGHT_KERB,
    GRIND_SECTION_RIGHT_LEFT_KERB,
    GRIND_SECTION_DOWN_KERB,
    GRIND_SECTION_HIGH_KERB,
    GRIND_SECTION_KERB,
    GRIND_SECTION_UP_KERB,
    BENDY_BUS_2_TRIPLE,
    BENDY_BUS_2_QUAD,
    BENDY_BUS_2_FIVE
};

/// <summary>
/// DEFAULT is 0, so it is also what default(CoinDestroyReason) yields.
/// </summary>
public enum CoinDestroyReason
{
    DEFAULT,
    RECYCLING_TILE,
    PLAYER_PICKUP,
    DELETE_ALL
}

/// <summary>
/// MainMenu is 0 and so the default; Death, the ninth member, is 8.
/// </summary>
public enum GameState
{
    MainMenu,
    MenuStatistics,
    MenuOptions,
    MenuStore,
    MenuCharacterSelect,
    MenuMoreCoins,
    Playing,
    Pause,
    Death
}
/// <summary>
/// Nested static classes, so each path is read as ResourcePaths.EnvPrefabs.Name.
/// </summary>
public static class ResourcePaths
{
    public static class EnvPrefabs
    {
        // Tiles
        public const string New_York_StartTile = "Env/Start/BMX_Tile_Start";
        public const string New_York_StartTileFirst = "Env/Start/BMX_Tile_Start_First";
        public const string New_York_Straight1 = "Env/NewYork/BMX_Tile_Straight";
        public const string New_York_Straight2 = "Env/NewYork/BMX_Tile_Straight_2";
        public const string New_York_Straight3 = "Env/NewYork/BMX_Tile_Straight_3";
        
        public const string New_York_Straight1_For_Glider = "Env/NewYork/BMX_Tile_Straight_1_For_Glider";
        public const string New_York_Straight2_For_Glider = "Env/NewYork/BMX_Tile_Straight_2_For_Glider";
        public const string New_York_Straight3_For_Glider = "Env/NewYork/BMX_Tile_Straight_3_For_Glider";

        public const string New_York_StraightCross = "Env/NewYork/BMX_Tile_Crossroad";
        public const string New_York_Bridge = "Env/NewYork/Bridges/BMX_Tile_Bridge";
        public const string New_York_Bridge_Left = "Env/NewYork/Bridges/BMX_Tile_Bridge_1_Lane_Left";
        public const string New_York_Bridge_Middle = "Env/NewYork/Bridges/BMX_Tile_Bridge_1_Lane_Middle";
        public const string New_York_Bridge_Right = "Env/NewYork/Bridges/BMX_Tile_Bridge_1_Lane_Right";
        public const string New_York_Bridge_Double = "Env/NewYork/Bridges/BMX_Tile_Bridge_2_Lanes";
        public const string New_York_Hill1 = "Env/NewYork/BMX_Tile_Hill";
        public const string New_York_MegaRamp1 = "Env/NewYork/BMX_Tile_Ramp";
        public const string New_York_MegaRampStart1 = "Env/NewYork/BMX_Tile_Ramp_Start";
        public const string New_York_HalfPipe1 = "Env/NewYork/BMX_Tile_Halfpipe";
        public const string New_York_HalfPipeEnd1 = "Env/NewYork/BMX_Tile_HalfpipeEnd";
        public const string New_York_Tunnel_Start = "Env/NewYork/Tunnel/BMX_Tile_Tunnel_Start_1";
        public const string New_York_Tunnel_Section = "Env/NewYork/Tunnel/BMX_Tile_Tunnel_1";
        public const string New_York_Drawbridge = "Env/NewYork/Bridges/BMX_Tile_Drawbridge";
        public const string New_York_RoadBridge = "Env/NewYork/Bridges/BMX_Tile_Roadbridge";
        public const string New_York_Broken_Bridge = "Env/NewYork/Bridges/BMX_Tile_Broke_Bridge";
        public const string New_York_Broken_Bridge_Left = "Env/NewYork/Bridges/BMX_Tile_Broke_Bridge_Left";
        public const string New_York_Broken_Bridge_Right = "Env/NewYork/Bridges/BMX_Tile_Broke_Bridge_Right";
        public const string New_York_Broken_Bridge_Center = "Env/NewYork/Bridges/BMX_Tile_Broke_Bridge_Center";
        public const string New_York_Park_Gate = "Env/NewYork/BMX_Tile_City2Park";
        public const string New_York_Park_Gate_Grass = "Env/NewYork/BMX_Tile_City2Park_Grass";
        /// <summary>
        /// Bridge_Start and Bridge_End both point into the Roadbridge prefabs, not at the prefab
        /// New_York_Bridge names.
        /// </summary>
        public const string New_York_Bridge_Start = "Env/NewYork/Bridges/BMX_Tile_Roadbridge_City2Bridge";
        public const string New_York_Bridge_End = "Env/NewYork/Bridges/BMX_Tile_Roadbridge_Bridge2City";
        public const string New_York_Underpass_Start = "Env/NewYork/Underpass/BMX_Tile_Underpass_City_Start";
        public const string New_York_Underpass_End = "Env/NewYork/Underpass/BMX_Tile_Underpass_City_End";
        public const string New_York_Underpass_Section = "Env/NewYork/Underpass/BMX_Tile_Underpass";

        public const string Park_Straight_1 = "Env/Park/Park_Grass";  
        public const string Park_Straight_1_Bridge = "Env/Park/Park_Grass_Bridge";
        public const string Park_Straight_2 = "Env/Park/Park_Pavement";
        public const string Park_Straight_2_Bridge = "Env/Park/Park_Pavement_Bridge";
        public const string Park_Lake_Start = "Env/Park/Park_Lake_Start";
        public const string Park_Lake_Straight = "Env/Park/Park_Lake_Straight";  
        public const string Park_Lake_End = "Env/Park/Park_Lake_End";
        public const string Park_Tunnel_Start = "Env/Park/Tunnel/BMX_Tile_Park_Tunnel_Start";
        public const string Park_Park_Gate = "Env/Park/BMX_Tile_Park2City";
        public const string Park_Park_Gate_Grass = "Env/Park/BMX_Tile_Park_Grass_2_City";
        public const string Park_Underpass_Start = "Env/Park/Underpass/BMX_Tile_Underpass_Park_Start";
        public const string Park_Underpass_End = "Env/Park/Underpass/BMX_Tile_Underpass_Park_End";
        /// <summary>
        /// Character for character the same string as New_York_Underpass_Section, so both constants
        /// give one path.
        /// </summary>
        public const string Park_Underpass_Section = "Env/NewYork/Underpass/BMX_Tile_Underpass"; // Shared city section
        public const string Grass_To_Pavement = "Env/Park/BMX_Tile_ParkGrass_2_ParkPavement";
        public const string Pavement_To_Grass = "Env/Park/BMX_Tile_ParkPavement_2_ParkGrass";
    }
}
