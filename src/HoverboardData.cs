/*
 * Describes each purchasable hoverboard with its price, names, bar position and unlock key, and
 * registers every instance in the static BikeDataList from its constructor. Unlock state is one
 * flag per board, stored through PlayerPrefs or PlayerData's secure storage depending on the save
 * type. Selection goes to PlayerData.BikeSelected. Static lookups scan the registry linearly by id
 * or name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HoverboardData
{
	// Hoverboard Data

    public int PosOnBar;
	public bool IsFree;
	public bool IsSpecial;

	public bool IsPermaLocked;
    public bool IsMobileExclusive;
    public bool IsMonthlyCollectable;

    public bool UseWingRotationOverride;
    public bool UsingV2AnimationNames;

    public int Price;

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
	/// Defaults to Unsecure when an entry does not set it; all five entries set BasicScramble.
	/// </summary>
	private SaveType m_SaveType;

	// List of Characters
	public static List<HoverboardData> BikeDataList;

	public HoverboardData()
	{
		// Created by the first instance, before that instance's initializer fields are assigned.
		if (BikeDataList == null)
			BikeDataList = new List<HoverboardData>();

		if (!BikeDataList.Contains(this))
			BikeDataList.Add(this);
	}

	public bool IsUnlocked
	{
		get
		{
			// A free board reads as unlocked without consulting storage.
			if (IsFree)
				return true;

			if (m_SaveType == SaveType.Unsecure)
				return PlayerPrefs.GetInt(UnlockKey) == 1;

			return (PlayerData.GetIntSecure(UnlockKey) == 1);
		}
	}

	/// <summary>
	/// Compares only CharacterId against PlayerData.BikeSelected, because boards have no costumes.
	/// </summary>
	public bool IsEquipped
	{
		get { return (PlayerData.BikeSelected == CharacterId); }
	}

	public void UnlockAndSelect()
	{
		Unlock();
		SetAsSelected();
	}

	/// <summary>
	/// Uses the same key and storage choice that IsUnlocked reads, so the flag written here is the
	/// one checked.
	/// </summary>
	public void Unlock()
	{
		if (m_SaveType == SaveType.Unsecure)
			PlayerPrefs.SetInt(UnlockKey, 1);
		else
			PlayerData.SetIntSecure(UnlockKey, 1);
	}

	public void SetAsSelected()
	{
		// Does nothing for a locked board, which is why UnlockAndSelect unlocks first.
		if (IsUnlocked)
		{
			PlayerData.BikeSelected = CharacterId;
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

	public static HoverboardData GetDataForType(int type)
	{
		// Unknown ids throw here, while GetDataForID returns null for the same miss.
		foreach (HoverboardData data in HoverboardData.BikeDataList)
		{
			if (data.CharacterId == type)
				return data;
		}

		// So we know exactly which type was the culprit
		throw new Exception("AGCharacterData.GetDataForType Exception: " + type);
	}
	

    public static HoverboardData GetDataForID(int ID)
    {
        foreach (HoverboardData data in HoverboardData.BikeDataList)
        {
            if (data.CharacterId == ID)
                return data;
        }

        return null;
    }
	
    public static HoverboardData GetDataForName(string name)
    {
        foreach (HoverboardData data in HoverboardData.BikeDataList)
        {
            if (data.Name == name)
                return data;
        }

        return null;
    }
	
	public static int GetPriceForType(int type)
	{
		foreach (HoverboardData data in HoverboardData.BikeDataList)
		{
			// Price is a single value here, unlike CharacterData's array.
			if (data.CharacterId == type)
				return data.Price;
		}
		
		return -1;
	}
	
	public static bool GetIsSpecialCostume(int type)
	{
		foreach (HoverboardData data in HoverboardData.BikeDataList)
		{
			if (data.CharacterId == type)
				return data.IsSpecial;
		}
		
		return false;
	}

    /// <summary>
    /// Returns four boards ordered by PosOnBar 0 to 3; BomberGirlHoverboard, at bar position 4, is
    /// registered but not in this array.
    /// </summary>
    public static HoverboardData[] GetOrderedCharacters()
    {
        List<HoverboardData> data = new List<HoverboardData>();

		// change HoverboardCount for ShowUnlockedItems in Play.cs when this list updates
        data.Add(JohnnyBravoHoverboard);
        data.Add(SkaterGirlHoverboard);
        data.Add(SurferHoverboard);
        data.Add(BasketballHoverboard);

        return data.ToArray();
    }

    /// <summary>
    /// CharacterId and PosOnBar differ here: id 1 sits at bar position 3.
    /// </summary>
    public static HoverboardData BasketballHoverboard = new HoverboardData
    {
		IsSpecial = false,

		Price = 75000,

		Name = "Rainbow",
		PosOnBar = 3,
		PrefabName = "Leon's Bike",
		Description = "Its a Leon bike!",

		UnlockKey = "BikeEricUnlocked",
		CharacterId = 1,

		m_SaveType = SaveType.BasicScramble,
    };

    public static HoverboardData BomberGirlHoverboard = new HoverboardData
    {
		IsSpecial = false,
		Price = 100000,
        PosOnBar = 4,
		Name = "Royal",
		PrefabName = "sams's Bike",
		Description = "Its a sams bike!",

		UnlockKey = "BikeSamUnlock",
		CharacterId = 4,

		m_SaveType = SaveType.BasicScramble,
    };

    public static HoverboardData JohnnyBravoHoverboard = new HoverboardData
    {
		IsSpecial = false,

		Price = 10000,

        Name = "Heart",
		PosOnBar = 0,
		PrefabName = "Max's Bike",
		Description = "Its a boys bike!",

		UnlockKey = "BikeBoyUnlocked",
		CharacterId = 0,

		m_SaveType = SaveType.BasicScramble,
    };

    /// <summary>
    /// Lookups match CharacterId within BikeDataList only, so the same ids can appear in both
    /// registries.
    /// </summary>
    public static HoverboardData SkaterGirlHoverboard = new HoverboardData
    {
		IsSpecial = false,

		Price = 10000,

		Name = "Sugar",
		PosOnBar = 1,

		PrefabName = "Amy's Bike",
		Description = "Its a girls bike!",

		UnlockKey = "BikeGirlUnlocked",
		CharacterId = 2,

		m_SaveType = SaveType.BasicScramble,
    };

    public static HoverboardData SurferHoverboard = new HoverboardData
    {
		IsSpecial = false,

		Price = 30000,

		Name = "Sweet",
		PosOnBar = 2,

		PrefabName = "Josh's Bike",
		Description = "Its a Josh bike!",

		UnlockKey = "BikeTrendyUnlocked",
		CharacterId = 3,

		m_SaveType = SaveType.BasicScramble,
    };
}
