/*
 * Tests for the character and hoverboard catalogue: its unlock, select, price and lookup rules and
 * the PlayerPrefs keys behind them. Every test but the last runs in a TestGame. The first also
 * calls Restart to check that saved unlocks, selections and money are read back.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The character and hoverboard catalogue and the saved data it rests on.
/// </summary>
public class CatalogueTests
{
	[Fact]
	public void UnlockedAndSelectedItemsAndMoneyAreReadBackOnANewStart()
	{
		using (TestGame game = new TestGame(false))
		{
			CharacterData character = CharacterData.Skater_Girl;
			HoverboardData board = HoverboardData.SurferHoverboard;
			Assert.False(character.IsUnlocked(0));
			Assert.False(board.IsUnlocked);
			Assert.Equal(10000, CharacterData.GetPriceForType(character.CharacterId));
			Assert.Equal(30000, HoverboardData.GetPriceForType(board.CharacterId));

			character.UnlockAndSelect(0);
			board.UnlockAndSelect();
			PlayerData.Coins = 1234;
			PlayerData.Gems = 5;
			PlayerData.Helmet = 2;
			PlayerData.Magnet = 3;
			PlayerData.SaveAll();

			game.Restart();
			Assert.True(character.IsUnlocked(0));
			Assert.True(character.IsEquipped(0));
			Assert.True(board.IsUnlocked);
			Assert.True(board.IsEquipped);
			// Both selections read back as 3; in LookupsOfAnUnknownId, GetDataForType(3) gives
			// SurferHoverboard.
			Assert.Equal(3, PlayerData.CharacterSelected);
			Assert.Equal(3, PlayerData.BikeSelected);
			Assert.Equal(new[] { 1234, 5, 2, 3 }, new[] { PlayerData.Coins, PlayerData.Gems, PlayerData.Helmet, PlayerData.Magnet });
		}
	}

	[Fact]
	public void CostumeZeroIsFreeOnlyForAFreeEntryAndEachCostumeHasItsOwnKey()
	{
		using (TestGame game = new TestGame(false))
		{
			CharacterData free = new CharacterData { IsFree = true, Name = "Test", UnlockKey = "TestUnlocked", CharacterId = 99, Price = new[] { 0, 50 } };
			try
			{
				Assert.True(free.IsUnlocked(0));
				Assert.False(free.IsUnlocked(1));
				free.Unlock(1);
				Assert.True(free.IsUnlocked(1));
				// The unlock is stored under UnlockKey followed by the costume number, here
				// TestUnlocked1.
				Assert.Equal(1, PlayerPrefs.GetInt("TestUnlocked1"));

				Assert.False(CharacterData.Johnny_Bravo.IsUnlocked(0));
				CharacterData.Johnny_Bravo.Unlock(1);
				Assert.True(CharacterData.Johnny_Bravo.IsUnlocked(1));
				// Unlocking costume 1 of an entry that is not free leaves its costume 0 locked.
				Assert.False(CharacterData.Johnny_Bravo.IsUnlocked(0));
			}
			finally
			{
				// Taken off CharacterDataList so that later tests see only the game's own entries.
				CharacterData.CharacterDataList.Remove(free);
			}
		}
	}

	[Fact]
	public void SecureValueIsNotAPlainInt()
	{
		using (TestGame game = new TestGame(false))
		{
			Assert.Equal(0, PlayerData.GetIntSecure("SkinBoyUnlocked"));
			PlayerData.SetIntSecure("SkinBoyUnlocked", 1);
			Assert.Equal(1, PlayerData.GetIntSecure("SkinBoyUnlocked"));
			// The stored PlayerPrefs int is not a plain 1, yet Johnny_Bravo still counts as
			// unlocked through the secure read.
			Assert.NotEqual(1, PlayerPrefs.GetInt("SkinBoyUnlocked"));
			Assert.True(CharacterData.Johnny_Bravo.IsUnlocked(0));

			PlayerPrefs.SetInt("BikeBoyUnlocked", 1);
			// A plain SetInt of 1 does not unlock the hoverboard.
			Assert.False(HoverboardData.JohnnyBravoHoverboard.IsUnlocked);
		}
	}

	[Fact]
	public void SelectingALockedEntryKeepsTheSelection()
	{
		using (TestGame game = new TestGame(false))
		{
			CharacterData.Skater_Girl.UnlockAndSelect(0);
			HoverboardData.SurferHoverboard.UnlockAndSelect();

			// All three targets are locked, so each call is ignored and the earlier selection
			// stays.
			CharacterData.Basketball_Boy.SetAsSelected(0);
			CharacterData.Skater_Girl.SetAsSelected(1);
			HoverboardData.BasketballHoverboard.SetAsSelected();

			Assert.True(CharacterData.Skater_Girl.IsEquipped(0));
			Assert.Equal(3, PlayerData.BikeSelected);
		}
	}

	[Fact]
	public void LookupsOfAnUnknownId()
	{
		// For an unknown id the type lookups throw, GetDataForID gives null and the price lookups
		// give -1.
		Assert.Throws<Exception>(() => CharacterData.GetDataForType(42));
		Assert.Throws<Exception>(() => HoverboardData.GetDataForType(42));
		Assert.Null(CharacterData.GetDataForID(42));
		Assert.Equal(-1, CharacterData.GetPriceForType(42));
		Assert.Equal(-1, HoverboardData.GetPriceForType(42));
		// The lookup by name matches the entry's Name, which differs from its field name.
		Assert.Same(CharacterData.Skater_Girl, CharacterData.GetDataForName("Rosetta"));
		Assert.Same(HoverboardData.SurferHoverboard, HoverboardData.GetDataForType(3));
	}
}
