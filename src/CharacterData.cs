/*
 * Describes each purchasable character with its price, names, bar position and unlock key, and
 * keeps every instance in a static registry. The constructor adds each new instance to
 * CharacterDataList, so the static entries at the bottom fill the registry when the class is first
 * used. Unlock state is stored per costume under UnlockKey plus the costume number, through
 * PlayerPrefs or PlayerData's secure storage depending on the save type. Selection is written to
 * PlayerData. Static lookups scan the registry linearly by id or name.
 */
using System;
using UnityEngine;
using System.Xml.Schema;
using System.Collections.Generic;

public class CharacterData
{
	// Character Data

    public int PosOnBar;

	public bool IsFree;
	public bool IsSpecial;

	public bool IsPermaLocked;
    public bool IsMobileExclusive;
    public bool IsMonthlyCollectable;

    public bool UseWingRotationOverride;
    public bool UsingV2AnimationNames;

    public int[] Price;

	public string Name;
	public string PrefabName;
	public string Description;

	public string UnlockKey;

	public string ResourcePath;
	public string ResourcePathIdle;

	public int CharacterId;

	public DateTime CollectableCutoffDate;

	public Vector3 BasePositionOffset;

	
	public GameObject GameObjectData;
	
	public UISprite UnlockedSprite;

	public enum SaveType
	{
		Unsecure,
		BasicScramble
	}

	/// <summary>
	/// Left unset it is Unsecure, the first enum value; every entry shown sets BasicScramble.
	/// </summary>
	private SaveType m_SaveType;

	// List of Characters
	public static List<CharacterData> CharacterDataList;

	public CharacterData()
	{
		// The list has no initializer, so the first constructed instance creates it; this runs
		// before the object initializer assigns that instance's fields.
		if (CharacterDataList == null)
			CharacterDataList = new List<CharacterData>();

		if (!CharacterDataList.Contains(this))
			CharacterDataList.Add(this);
	}

	public bool IsUnlocked(int costume)
	{
		string costumeKeyString = costume.ToString();
		// Costume 0 uses the bare UnlockKey, while costume 2 reads UnlockKey followed by "2", e.g.
		// SkinEricUnlocked2.
		if (costume == 0)
			costumeKeyString = string.Empty;

		// IsFree only covers the base costume; other costumes of a free character still need a
		// stored flag.
		if ((IsFree) && (costume == 0))
			return true;

		if (m_SaveType == SaveType.Unsecure)
			return PlayerPrefs.GetInt(UnlockKey + costumeKeyString) == 1;

		return (PlayerData.GetIntSecure(UnlockKey + costumeKeyString) == 1);
	}

	/// <summary>
	/// True only when both the character id and the costume match PlayerData's current selection.
	/// </summary>
	public bool IsEquipped(int costume)
	{
		return ((PlayerData.CharacterSelected == CharacterId) && (PlayerData.CharacterCostumeSelected == costume));
    }

    /// <summary>
    /// Unlocking first matters, because SetAsSelected ignores a costume that IsUnlocked does not
    /// report as unlocked.
    /// </summary>
    public void UnlockAndSelect(int costume)
	{
        Unlock(costume);
        SetAsSelected(costume);
    }

    public void Unlock(int costume)
    {
        string costumeKeyString = costume.ToString();
        if (costume == 0)
            costumeKeyString = string.Empty;

        // Must use the same key rule and storage as IsUnlocked, or a bought costume would read
        // back as locked.
        if (m_SaveType == SaveType.Unsecure)
            PlayerPrefs.SetInt(UnlockKey + costumeKeyString, 1);
        else
            PlayerData.SetIntSecure(UnlockKey + costumeKeyString, 1);
    }

    public void SetAsSelected(int costume)
    {
        if ( IsUnlocked(costume) )
        {
            PlayerData.CharacterSelected = CharacterId;
            PlayerData.CharacterCostumeSelected = costume;
            // Persists both selection fields together after they change.
            PlayerData.SaveAll();
        }
    }

    public void ShowGameObject()
    {
        if (GameObjectData != null)
        {
			GameObjectData.SetActive(true);
        }
    }

    public void HideGameObject()
    {
        if (GameObjectData != null)
        {
			GameObjectData.SetActive(false);
        }
    }

    // Static Functions

    public static CharacterData GetDataForType(int type)
	{
		// Throws rather than returning null for an unknown id, unlike GetDataForID, which matches
		// the same way.
		foreach (CharacterData data in CharacterData.CharacterDataList)
		{
			if (data.CharacterId == type)
				return data;
		}

		// So we know exactly which type was the culprit
		throw new Exception("AGCharacterData.GetDataForType Exception: " + type);
	}
	

    /// <summary>
    /// Returns null when no entry has the id, so callers must check before use.
    /// </summary>
    public static CharacterData GetDataForID(int ID)
    {
        foreach (CharacterData data in CharacterData.CharacterDataList)
        {
            if (data.CharacterId == ID)
                return data;
        }

        return null;
    }
	
	public static CharacterData GetDataForName(string name)
    {
        foreach (CharacterData data in CharacterData.CharacterDataList)
        {
            // Matches Name exactly, including the embedded newline and space that some entries use
            // for two-line display.
            if (data.Name == name)
                return data;
        }

        return null;
    }
	
	public static int GetPriceForType(int type)
	{
		foreach (CharacterData data in CharacterData.CharacterDataList)
		{
			// Returns only the first entry of Price; later entries are not read here.
			if (data.CharacterId == type)
				return data.Price[0];
		}
		
		// -1 signals an id that is not in the registry.
		return -1;
	}
	
	
	public static bool GetIsSpecialCostume(int type)
	{
		foreach (CharacterData data in CharacterData.CharacterDataList)
		{
			if (data.CharacterId == type)
				return data.IsSpecial;
		}
		
		return false;
	}

    /// <summary>
    /// Builds a fresh array of the eight characters in this list order, which differs from PosOnBar
    /// order at list positions 3 and 4.
    /// </summary>
    public static CharacterData[] GetOrderedCharacters()
    {
        List<CharacterData> data = new List<CharacterData>();

		// change CharacterCount for ShowUnlockedItems in Play.cs when this list updates
        data.Add(Johnny_Bravo);

        data.Add(Skater_Girl);

		data.Add(Basketball_Boy);

		data.Add(Surfer_Boy);

		data.Add(Bomber_Girl);

		data.Add(Skater_Girl2);

		data.Add(Princess_7);

		data.Add(Princess_8);

        return data.ToArray();
    }

    /// <summary>
    /// CharacterId, PosOnBar and the order in GetOrderedCharacters are separate values; this entry
    /// has id 1 but bar position 2.
    /// </summary>
    public static CharacterData Basketball_Boy = new CharacterData
    {
		IsSpecial = false,

		Price = new int[] {
			25000
		},

		Name = "Lily",
		PosOnBar = 2,
		PrefabName = "Lily",
		Description = "Lily!",

		UnlockKey = "SkinEricUnlocked",
		CharacterId = 1,

		m_SaveType = SaveType.BasicScramble,
    };

    public static CharacterData Princess_7 = new CharacterData
    {
        IsSpecial = false,

        Price = new int[] { 
            125000
        },

        Name = "Snow Princess\n Isabella",
        PosOnBar = 6,
        PrefabName = "Snow Princess Isabella",
        Description = "Snow Princess Isabella!",

        UnlockKey = "SkinPri7Unlocked",
		CharacterId = 6,

        m_SaveType = SaveType.BasicScramble,
    };
	
	    public static CharacterData Princess_8 = new CharacterData
    {
        IsSpecial = false,

        Price = new int[] { 
            125000
        },

        Name = "Fairy Queen\n Anna",
        PosOnBar = 7,
        PrefabName = "Fairy Queen Anna",
        Description = "Fairy Queen Anna!",

        UnlockKey = "SkinPri8Unlocked",
		CharacterId = 7,

        m_SaveType = SaveType.BasicScramble,
    };

    public static CharacterData Bomber_Girl = new CharacterData
    {
		IsSpecial = false,
		Price = new int[] {
			40000
		},

        PosOnBar = 3,
		Name = "Rose Princess\n Camilla",
		PrefabName = "Rose Princess Camilla",
		Description = "Rose Princess Camilla!",

		UnlockKey = "SkinSamUnlocked",
		CharacterId = 4,

		m_SaveType = SaveType.BasicScramble,
    };

    /// <summary>
    /// This price array has a second entry, which GetPriceForType does not read.
    /// </summary>
    public static CharacterData Johnny_Bravo = new CharacterData
    {
		IsSpecial = false,

		Price = new int[] {
			10000,
			-25
		},

        Name = "Violet",
		PosOnBar = 0,
		PrefabName = "Violet",
		Description = "Violet!",

		UnlockKey = "SkinBoyUnlocked",
		CharacterId = 0,

		m_SaveType = SaveType.BasicScramble,
    };

    public static CharacterData Skater_Girl = new CharacterData
    {
		IsSpecial = false,

		Price = new int[] {
			10000,
			-25
		},

		Name = "Rosetta",
		PosOnBar = 1,

		PrefabName = "Rosetta",
		Description = "Rosetta!",

		UnlockKey = "SkinGirlUnlocked",
		CharacterId = 3,

		m_SaveType = SaveType.BasicScramble,
    };
	
	
    public static CharacterData Skater_Girl2 = new CharacterData
    {
		IsSpecial = false,

		Price = new int[]{
            120000,
            -25
        },

		Name = "Forest Fairy\n Tanya",
		PosOnBar = 5,

		PrefabName = "Forest Fairy Tanya",
		Description = "Its Forest Fairy Tanya!",

        UnlockKey = "SkinGirl2Unlocked",
		CharacterId = 5,

		m_SaveType = SaveType.BasicScramble,
    };

    public static CharacterData Surfer_Boy = new CharacterData
    {
		IsSpecial = false,

		Price = new int[]{
			60000
		},

		Name = "Flower Princess\n Ariel",
		PosOnBar = 4,

		PrefabName = "Flower Princess Ariel",
		Description = "Flower Princess Ariel!",

		UnlockKey = "SkinTrendyUnlocked",
		CharacterId = 2,

		m_SaveType = SaveType.BasicScramble,
    };
}
