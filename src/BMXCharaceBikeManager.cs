using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the character and hoverboard prefabs the menus show, by id, from the
/// BMXBikeCharacterPrefabPaths paths. A loaded entry is kept until ClearCharacters.
/// </summary>
public class BMXCharaceBikeManager : MonoBehaviour
{
    /// <summary>
    /// One prefab path and the prefab once loaded.
    /// </summary>
    public class PrefabEntry
    {
        private string m_Path;
        public GameObject ObjectData;

        public PrefabEntry(string path)
        {
            m_Path = path;
        }

        public bool IsLoaded()
        {
            return ObjectData != null;
        }

        public void Load()
        {
            ObjectData = Resources.Load(m_Path) as GameObject;
        }
    }

    /// <summary>
    /// Indexed by CharacterData.CharacterId, matched through the unlock keys: 0 SkinBoy, 1 SkinEric,
    /// 2 SkinTrendy, 3 SkinGirl, 4 SkinSam, 5 SkinGirl2, 6 SkinPri7, 7 SkinPri8.
    /// </summary>
    private static readonly string[] CharacterPaths =
    {
        BMXBikeCharacterPrefabPaths.BMX_BOY,
        BMXBikeCharacterPrefabPaths.ERIC,
        BMXBikeCharacterPrefabPaths.TRENDY_BOY,
        BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR,
        BMXBikeCharacterPrefabPaths.KATNISS,
        BMXBikeCharacterPrefabPaths.BMX_GIRL_2_CHAR,
        BMXBikeCharacterPrefabPaths.BMX_BOY_DINO,
        BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR_UNICORN,
    };

    /// <summary>
    /// Indexed by HoverboardData.CharacterId: 0 JohnnyBravo, 1 Basketball, 2 SkaterGirl, 3 Surfer,
    /// 4 BomberGirl.
    /// </summary>
    private static readonly string[] HoverboardPaths =
    {
        BMXBikeCharacterPrefabPaths.JOHNNY_BRAVO_HOVERBOARD,
        BMXBikeCharacterPrefabPaths.BASKETBALL_HOVERBOARD,
        BMXBikeCharacterPrefabPaths.SKATER_GIRL_HOVERBOARD,
        BMXBikeCharacterPrefabPaths.SURFER_HOVERBOARD,
        BMXBikeCharacterPrefabPaths.BOMBER_GIRL_HOVERBOARD,
    };

    private Dictionary<string, PrefabEntry> m_Entries = new Dictionary<string, PrefabEntry>();

    /// <summary>
    /// There is no art per costume, so every costume of a character gives the same entry.
    /// </summary>
    public PrefabEntry GetCharacter(int id, int costume)
    {
        return GetEntry(CharacterPaths[id]);
    }

    public PrefabEntry GetBike(int id, int costume)
    {
        return GetEntry(HoverboardPaths[id]);
    }

    /// <summary>
    /// Drops every entry; the next Get gives a fresh, unloaded one.
    /// </summary>
    public void ClearCharacters()
    {
        m_Entries.Clear();
    }

    private PrefabEntry GetEntry(string path)
    {
        PrefabEntry entry;
        if (!m_Entries.TryGetValue(path, out entry))
        {
            entry = new PrefabEntry(path);
            m_Entries.Add(path, entry);
        }
        return entry;
    }
}
