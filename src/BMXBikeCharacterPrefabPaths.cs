/*
 * Holds fixed folder-relative path strings for bike, glider, hoverboard and character prefabs,
 * grouped by folder prefix, so other code can refer to an asset by constant name instead of
 * retyping its path. Because they are const, callers read them through the class name without
 * needing an instance of this MonoBehaviour.
 */
using UnityEngine;

/*
 * Contains the paths to the character prefabs needed to instantiate bikes, hoverboards etc
 * 
 */
public class BMXBikeCharacterPrefabPaths: MonoBehaviour
{
    /* New characters */
    public const string JOHNNY_BRAVO_HOVERBOARD = "Hoverboards/Hoverboard 1";
    /// <summary>
    /// Hoverboard paths differ only in their trailing number, so each constant name is the only
    /// link between a character and its numbered asset.
    /// </summary>
    public const string SKATER_GIRL_HOVERBOARD = "Hoverboards/Hoverboard 2";
    public const string BASKETBALL_HOVERBOARD = "Hoverboards/Hoverboard 3";
    public const string SURFER_HOVERBOARD = "Hoverboards/Hoverboard 4";
    public const string BOMBER_GIRL_HOVERBOARD = "Hoverboards/Hoverboard 5";
    
    /* Gliders */
    public const string BMX_BOY_GLIDER = "Gliders/Handglider_Boy";
    public const string BMX_GIRL_GLIDER = "Gliders/Handglider_Girl";
    public const string BMX_CHEETAH_GLIDER = "Gliders/Handglider_Cheetah";
    public const string BMX_DAREDEVIL_GLIDER = "Gliders/Handglider_Daredevil";
    public const string BMX_ERIC_GLIDER = "Gliders/Handglider_Eric";
    public const string BMX_NINJA_GLIDER = "Gliders/Handglider_Ninja";
    public const string BMX_HIPSTER_GLIDER = "Gliders/Handglider_Hipster";
    public const string BMX_ROBOT_GLIDER = "Gliders/Handglider_Robot";
    /// <summary>
    /// This constant's name and the asset name at the end of its path differ, so search by the path
    /// string when locating the asset.
    /// </summary>
    public const string BMX_KATNISS_GLIDER = "Gliders/Handglider_Sam";
    public const string BMX_MONKEY_GLIDER = "Gliders/Handglider_Monkey";
    /// <summary>
    /// Points to the same Sasha asset name that ERICA uses below.
    /// </summary>
    public const string BMX_ERICA_GLIDER = "Gliders/Handglider_Sasha";
    public const string BMX_COREY_GLIDER = "Gliders/Handglider_Corey";
    public const string BMX_WRESTLER_GLIDER = "Gliders/Handglider_Wrestler";
    public const string BMX_BABYMETAL_GLIDER = "Gliders/Handglider_Babymetal";
    public const string BMX_FOOTBALLER_GLIDER = "Gliders/Handglider_Footballer";
    public const string BMX_SANTA_GLIDER = "Gliders/Handglider_Santa";

    /* NEW CHARACTERS */
    public const string BMX_BOY = "Characters/New Characters/Princess 1";
    /// <summary>
    /// All eight paths share the New Characters subfolder and differ only by number, so reordering
    /// assets changes which character each name loads.
    /// </summary>
    public const string BMX_GIRL_CHAR = "Characters/New Characters/Princess 2";
    public const string ERIC = "Characters/New Characters/Princess 3";
    public const string KATNISS = "Characters/New Characters/Princess 4";
    public const string TRENDY_BOY = "Characters/New Characters/Princess 5";
    public const string BMX_GIRL_2_CHAR = "Characters/New Characters/Princess 6";
    public const string BMX_BOY_DINO = "Characters/New Characters/Princess 7";
    public const string BMX_GIRL_CHAR_UNICORN = "Characters/New Characters/Princess 8";

    /* BMX CHARACTERS */
    public const string NINJA = "Characters/Ninja";
    public const string DAREDEVIL = "Characters/Daredevil";
    public const string CHEETAH = "Characters/Cheetah";
    public const string ROBOT = "Characters/Robot";
    public const string MONKEY = "Characters/Monkey";
    public const string ERICA = "Characters/Sasha";
    public const string COREY = "Characters/Corey";
    public const string WRESTLER = "Characters/Wrestler";
    /// <summary>
    /// Spelled BabyMetal here but Babymetal in the glider path, so keep each string's exact
    /// capitalization.
    /// </summary>
    public const string BABYMETAL = "Characters/BabyMetal";
    public const string FOOTBALLER = "Characters/Footballer";
    public const string SANTA = "Characters/Santa";
}
