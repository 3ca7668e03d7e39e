/*
 * Drives the shop screen. Start subscribes each nested row to its buy button and routes the row's
 * purchase event into PurchaseItem, then fills in prices. PurchaseItem checks the balance through
 * CanAfford, which opens a prompt when coins or gems are short. On success it deducts coins in
 * GameData, raises a quantity or level, mirrors that value into PlayerData and records progress
 * and analytics. It then writes the coin total to PlayerData and redraws the balances. Each row
 * redraws its own texts after raising its event, because the handler has already run by then.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuShop : IMenu
{
	public MenuShop.ShopConsumable[] ConsumableItems;

	public MenuShop.ResourceItem[] ResourceItems;

	public MenuShop.InAppItem[] InAppItems;

	public MenuShop.ShopPowerup[] PowerupItems;

	public tk2dUIItem RestorePurchaseButton;

	private bool m_Animating;

	public tk2dTextMesh CoinAmount;

	public tk2dTextMesh GemAmount;

	public tk2dUIItem ResourcePack;

	public tk2dUIItem Back;

	public tk2dUIItem InApps;

	public tk2dUIItem Powerups;

	public tk2dUIItem FreeCoinGems;

	public tk2dUIItem Coins;

	public tk2dUIItem Gems;

	public tk2dUIItem Coins1;

	public tk2dUIItem Coins2;

	public tk2dUIItem Coins3;

	public tk2dUIItem Gems1;

	public tk2dUIItem Gems2;

	public tk2dUIItem Gems3;

	public GameObject PowerupScroll;

	public GameObject InAppScroll;

	public tk2dUIScrollableArea ShopArea;

	public static string InAppFrom;

	static MenuShop()
	{
		// Default source label for in-app flows; the parameterless CoinsOnClick and GemsOnClick
		// pass the same string directly.
		MenuShop.InAppFrom = "Shop Screen";
	}

	public MenuShop()
	{
	}

	private void Start()
	{
		this.Back.OnClick += new Action(this.BackButtonOnClick);
		this.RestorePurchaseButton.OnClick += new Action(this.RestorePurchaseOnClick);
		this.InApps.OnClick += new Action(this.InAppsOnClick);
		this.Powerups.OnClick += new Action(this.PowerupsOnClick);
		this.FreeCoinGems.OnClick += new Action(this.FreeCoinGemsOnClick);
		this.Coins.OnClick += new Action(this.CoinsOnClick);
		this.Gems.OnClick += new Action(this.GemsOnClick);
		// Each row raises its event with its own item type or in-app position, so one shop handler
		// serves every row in an array.
		for (int i = 0; i < this.ConsumableItems.Length; i++)
		{
			this.ConsumableItems[i].BuyButton.OnClick += new Action(this.ConsumableItems[i].BuyButtonOnClick);
			this.ConsumableItems[i].PurchaseItem += new Action<MenuShop.ItemType>(this.PurchaseItem);
			this.ConsumableItems[i].SetPriceAndDescription();
		}
		for (int j = 0; j < this.InAppItems.Length; j++)
		{
			this.InAppItems[j].BuyButton.OnClick += new Action(this.InAppItems[j].BuyButtonOnClick);
			this.InAppItems[j].PurchaseInApp += new Action<int>(this.PurchaseInApp);
			this.InAppItems[j].SetPriceAndDescription();
		}
		for (int k = 0; k < this.PowerupItems.Length; k++)
		{
			this.PowerupItems[k].BuyButton.OnClick += new Action(this.PowerupItems[k].BuyButtonOnClick);
			this.PowerupItems[k].PurchaseItem += new Action<MenuShop.ItemType>(this.PurchaseItem);
			this.PowerupItems[k].SetPriceAndDescription();
		}
	}

	public void Update()
	{
		// Redraws the balances each frame while enabled, so coins granted elsewhere also appear
		// without a callback.
		this.UpdateCoinGem();
	}

	public override void Show()
	{
		base.Show();
		// Skips the redraw when the component or its object is inactive; Update covers it once the
		// menu is active.
		if (base.isActiveAndEnabled)
		{
			this.UpdateCoinGem();
		}
		for (int j = 0; j < this.ConsumableItems.Length; j++)
		{
			this.ConsumableItems[j].SetAmount();
		}
		// Scrolls the shop back to the top each time it opens.
		this.ShopArea.Value = 0f;
	}

	private void UpdateCoinGem()
	{
		// "N0" adds group separators and drops decimals; for example, 12345 becomes "12,345" under
		// an en-US culture.
		this.CoinAmount.text = GameData.CoinsToSpend.ToString("N0");
		this.GemAmount.text = GameData.GemsToSpend.ToString("N0");
	}

	private void PurchaseInApp(int inappType)
	{
	}

	/// <summary>
	/// Compares the balance as a float against the price. On a shortfall it opens a prompt (the
	/// video offer for coins, the gem shop for gems) and returns false, so the caller buys nothing.
	/// For example, 900 coins against a price of 1000 opens the coin prompt.
	/// </summary>
	private bool CanAfford(bool coinNotGem, float price)
	{
		if (coinNotGem)
		{
			if ((float)GameData.CoinsToSpend >= price)
			{
				return true;
			}
			this.NoCoinsOnClick();
			return false;
		}
		if ((float)GameData.GemsToSpend >= price)
		{
			return true;
		}
		this.GemsOnClick();
		return false;
	}

	private void PurchaseItem(MenuShop.ItemType itemType)
	{
		switch (itemType)
		{
			case MenuShop.ItemType.BonusBlast:
			{
				if (!this.CanAfford(true, (float)PlayerData.DeathRockePrice))
				{
					break;
				}
				// Only GameData is debited here; PlayerData.Coins is written once after the
				// switch.
				GameData.CoinsToSpend -= PlayerData.DeathRockePrice;
				GameData.DeathRocketQuantity++;
				// The quantity is copied from GameData so both stores hold the same count.
				PlayerData.DeathRocket = GameData.DeathRocketQuantity;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Bought", "Bonus Blast", 0);
				Achievements.AddProgressToAchievements(AchievementType.BuyConsumable, 1f);
				break;
			}
			case MenuShop.ItemType.SuperBoost:
			{
				if (!this.CanAfford(true, (float)PlayerData.SuperBoostPrice))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.SuperBoostPrice;
				GameData.SuperBoostQuantity++;
				PlayerData.SuperBoost = GameData.SuperBoostQuantity;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Bought", "Helicopter", 0);
				Achievements.AddProgressToAchievements(AchievementType.BuyConsumable, 1f);
				break;
			}
			case MenuShop.ItemType.Helmet:
			{
				if (!this.CanAfford(true, (float)PlayerData.HelmetPrice))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.HelmetPrice;
				GameData.HelmetQuantity++;
				PlayerData.Helmet = GameData.HelmetQuantity;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Bought", "Helmet", 0);
				Achievements.AddProgressToAchievements(AchievementType.BuyConsumable, 1f);
				break;
			}
			case MenuShop.ItemType.MysteryCard:
			{
				if (!this.CanAfford(true, (float)PlayerData.MysteryCardPrice))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.MysteryCardPrice;
				// Deducts coins and opens the card menu; no quantity, mission or achievement
				// progress is recorded on this path.
				NMenuManager.Manager.DisplayMenuMysteryCard();
				break;
			}
			case MenuShop.ItemType.Magnet:
			{
				// The level indexes the price array, so a level equal to the array length means
				// fully upgraded; the check short-circuits before indexing. With 4 prices, level 4
				// is refused, and level 3 pays MagnetPrices[3] and becomes 4.
				if (GameData.MagnetLevel > (int)PlayerData.MagnetPrices.Length - 1 || !this.CanAfford(true, PlayerData.MagnetPrices[GameData.MagnetLevel]))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.MagnetPrices[GameData.MagnetLevel];
				GameData.MagnetLevel++;
				PlayerData.Magnet = GameData.MagnetLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Magnet", string.Concat("Level ", GameData.MagnetLevel), 0);
				// The achievement counts only when this purchase reaches the final level, which
				// equals the number of prices.
				if (GameData.MagnetLevel >= (int)PlayerData.MagnetPrices.Length)
				{
					Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1f);
				}
				break;
			}
			case MenuShop.ItemType.Glider:
			{
				if (GameData.GliderLevel > (int)PlayerData.GliderPrices.Length - 1 || !this.CanAfford(true, PlayerData.GliderPrices[GameData.GliderLevel]))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.GliderPrices[GameData.GliderLevel];
				GameData.GliderLevel++;
				PlayerData.Glider = GameData.GliderLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Glider", string.Concat("Level ", GameData.GliderLevel), 0);
				if (GameData.GliderLevel >= (int)PlayerData.GliderPrices.Length)
				{
					Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1f);
				}
				break;
			}
			case MenuShop.ItemType.Double_Jump:
			{
				if (GameData.DoubleJumpLevel > (int)PlayerData.DoubleJumpPrices.Length - 1 || !this.CanAfford(true, PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel]))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel];
				GameData.DoubleJumpLevel++;
				PlayerData.DoubleJump = GameData.DoubleJumpLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Double Jump", string.Concat("Level ", GameData.DoubleJumpLevel), 0);
				if (GameData.DoubleJumpLevel >= (int)PlayerData.DoubleJumpPrices.Length)
				{
					Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1f);
				}
				break;
			}
			case MenuShop.ItemType.Score_Doubler:
			{
				if (GameData.ScoreDoublerLevel > (int)PlayerData.ScoreDoublerPrices.Length - 1 || !this.CanAfford(true, PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel]))
				{
					break;
				}
				GameData.CoinsToSpend -= PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel];
				GameData.ScoreDoublerLevel++;
				PlayerData.ScoreDoubler = GameData.ScoreDoublerLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Score Doubler", string.Concat("Level ", GameData.ScoreDoublerLevel), 0);
				if (GameData.ScoreDoublerLevel >= (int)PlayerData.ScoreDoublerPrices.Length)
				{
					Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1f);
				}
				break;
			}
		}
		// Runs after every case, including refused purchases, so PlayerData always matches
		// GameData afterward.
		PlayerData.Coins = GameData.CoinsToSpend;
		this.UpdateCoinGem();
	}

	public override void OnBackButtonPressed()
	{
		this.BackButtonOnClick();
	}

	/// <summary>
	/// No tween runs. The flag is raised and cleared at once, and finishAction runs when the
	/// coroutine starts, so the menu pops in the same frame as the click.
	/// </summary>
	private IEnumerator AnimatedHide(Action finishAction)
	{
		this.m_Animating = true;
		this.m_Animating = false;
		finishAction();
		yield break;
	}

	private void BackButtonOnClick()
	{
		if (!this.m_Animating)
		{
			// The back sound plays only when the hide is actually started.
			GameAudioController.PlayMenuBack();
			base.StartCoroutine(this.AnimatedHide(() => NMenuManager.Manager.PopMenu()));
		}
	}

	private void RestorePurchaseOnClick()
	{
	}

	private void FreeCoinGemsOnClick()
	{
		if (!this.m_Animating)
		{
			NMenuManager.Manager.DisplayFreeCoinsGemsMenu();
		}
	}

	public void NoCoinsOnClick()
	{
		// Skips the prompt if a dialog is already up, so repeated taps cannot stack dialogs.
		if (!AVMsgBox.IsShowingDialog())
		{
			// The video reward refreshes the balances through UpdateCoinGem when it completes;
			// only a YES response starts the video.
			AVMsgBox.Show("NOT ENOUGH COINS!", "Do you want to watch a video for 1000 more", AVMsgBoxType.YES_NO, (AVMsgBoxResponse response) => {
				if (response == AVMsgBoxResponse.YES)
				{
					KidozRewardedAds.ShowVideo(RewardType.basicCoins, new Action(this.UpdateCoinGem));
				}
			}, AVIconType.COIN);
		}
	}

	public void CoinsOnClick()
	{
		this.CoinsOnClick("Shop Screen");
	}

	public void GemsOnClick()
	{
		this.GemsOnClick("Shop Screen");
	}

	public void CoinsOnClick(string screenFrom)
	{
		// UpdateCoinGem is passed as a callback so the balances redraw after that menu finishes.
		NMenuManager.Manager.DisplayShopMenu(2, screenFrom, new Action(this.UpdateCoinGem));
	}

	public void GemsOnClick(string screenFrom)
	{
		NMenuManager.Manager.DisplayShopMenu(1, screenFrom, new Action(this.UpdateCoinGem));
	}

	private void PowerupsOnClick()
	{
		// Switches the visible list to power-ups by hiding the in-app scroll.
		this.PowerupScroll.SetActive(true);
		this.InAppScroll.SetActive(false);
	}

	private void InAppsOnClick()
	{
	}

	[Serializable]
	public class InAppItem
	{
		public int inAppArrayPos;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dTextMesh DescriptionText;

		public tk2dUIItem BuyButton;

		public InAppItem()
		{
		}

		public void SetPriceAndDescription()
		{
			string price = string.Empty;
			if (price != string.Empty)
			{
				this.PriceTextBack.text = this.PriceTextFront.text;
			}
		}

		public void BuyButtonOnClick()
		{
			this.PurchaseInApp(this.inAppArrayPos);
		}

		public event Action<int> PurchaseInApp;
	}

	/// <summary>
	/// PurchaseItem handles every value. The consumable rows price and count only Helmet,
	/// BonusBlast and SuperBoost; MysteryCard also has a price, but no count.
	/// </summary>
	public enum ItemType
	{
		SuperBoost,
		Helmet,
		BonusBlast,
		Magnet,
		Double_Jump,
		Score_Doubler,
		Glider,
		MysteryCard
	}

	[Serializable]
	public class ResourceItem
	{
		public int inAppArrayPos;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dUIItem BuyButton;

		public BMXCharacterBikeIds.Characters CharacterId;

		public ResourceItem()
		{
		}

		public void SetPriceAndDescription()
		{
			UnityEngine.Debug.Log(string.Concat("ID ", this.CharacterId));
			// A character not yet unlocked by coins shows "INFO"; once unlocked, it shows
			// "BOUGHT".
			if (!CharacterData.GetDataForID((int)this.CharacterId).IsUnlocked(UnlockType.COINS))
			{
				this.PriceTextFront.text = "INFO";
				this.PriceTextBack.text = this.PriceTextFront.text;
				return;
			}
			this.PriceTextFront.text = "BOUGHT";
			this.PriceTextBack.text = this.PriceTextFront.text;
		}

		public void BuyButtonOnClick()
		{
			this.Purchase();
		}

		private void InAppBought()
		{
			this.PriceTextFront.text = "BOUGHT";
			this.PriceTextBack.text = this.PriceTextFront.text;
		}

		public void Purchase()
		{
			// Opens the daredevil popup only for a locked character; tapping an unlocked one does
			// nothing.
			if (!CharacterData.GetDataForID((int)this.CharacterId).IsUnlocked(UnlockType.COINS))
			{
				NMenuManager.Manager.DisplayDaredevilPopup(true);
			}
		}
	}

	[Serializable]
	public class ShopConsumable
	{
		public MenuShop.ItemType itemType;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dTextMesh DescriptionText;

		public tk2dUIItem BuyButton;

		public tk2dTextMesh itemAmount;

		public ShopConsumable()
		{
		}

		public void SetPriceAndDescription()
		{
			// Item types without a case keep a price of 0, which displays as "0".
			int price = 0;
			switch (this.itemType)
			{
				case MenuShop.ItemType.Helmet:
				{
					price = PlayerData.HelmetPrice;
					break;
				}
				case MenuShop.ItemType.BonusBlast:
				{
					price = PlayerData.DeathRockePrice;
					break;
				}
				case MenuShop.ItemType.SuperBoost:
				{
					price = PlayerData.SuperBoostPrice;
					break;
				}
				case MenuShop.ItemType.MysteryCard:
				{
					price = PlayerData.MysteryCardPrice;
					break;
				}
			}
			this.PriceTextBack.text = price.ToString("N0");
			this.PriceTextFront.text = this.PriceTextBack.text;
			this.SetAmount();
		}

		public void SetAmount()
		{
			// Types without a stored count, such as MysteryCard, display 0.
			int quantity = 0;
			switch (this.itemType)
			{
				case MenuShop.ItemType.Helmet:
				{
					quantity = GameData.HelmetQuantity;
					break;
				}
				case MenuShop.ItemType.BonusBlast:
				{
					quantity = GameData.DeathRocketQuantity;
					break;
				}
				case MenuShop.ItemType.SuperBoost:
				{
					quantity = GameData.SuperBoostQuantity;
					break;
				}
			}
			this.itemAmount.text = quantity.ToString("N0");
			// Counts of three or more digits shrink to 70% scale; for example, 99 stays at full
			// size and 100 shrinks.
			if (quantity <= 99)
			{
				this.itemAmount.transform.localScale = Vector3.one;
			}
			else
			{
				this.itemAmount.transform.localScale = Vector3.one * 0.7f;
			}
		}

		public void BuyButtonOnClick()
		{
			// The shop's handler runs synchronously, so the count redrawn here already includes a
			// successful purchase.
			this.PurchaseItem(this.itemType);
			this.SetAmount();
		}

		public event Action<MenuShop.ItemType> PurchaseItem;
	}

	[Serializable]
	public class ShopPowerup
	{
		public MenuShop.ItemType itemType;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dTextMesh LevelText;

		public tk2dTextMesh DurationText;

		public tk2dUIItem BuyButton;

		public tk2dSprite[] FullLevels;

		public ShopPowerup()
		{
		}

		/// <summary>
		/// At max level isMaxLevel is set and "Max" replaces the price. The length arrays are still read
		/// at the level index, so each must have one more entry than its price array.
		/// </summary>
		public void SetPriceAndDescription()
		{
			// Stays 0 for item types not handled below, which leaves the row at level 0.
			int price = 0;
			int level = 0;
			float duration = 0f;
			bool isMaxLevel = false;
			switch (this.itemType)
			{
				case MenuShop.ItemType.Magnet:
				{
					if (GameData.MagnetLevel < PlayerData.MagnetPrices.Length)
					{
						price = PlayerData.MagnetPrices[GameData.MagnetLevel];
					}
					else
					{
						isMaxLevel = true;
					}
					level = GameData.MagnetLevel;
					duration = PlayerData.MagnetLengths[GameData.MagnetLevel];
					break;
				}
				case MenuShop.ItemType.Glider:
				{
					if (GameData.GliderLevel < PlayerData.GliderPrices.Length)
					{
						price = PlayerData.GliderPrices[GameData.GliderLevel];
					}
					else
					{
						isMaxLevel = true;
					}
					level = GameData.GliderLevel;
					duration = PlayerData.GliderLengths[GameData.GliderLevel];
					break;
				}
				case MenuShop.ItemType.Double_Jump:
				{
					if (GameData.DoubleJumpLevel < PlayerData.DoubleJumpPrices.Length)
					{
						price = PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel];
					}
					else
					{
						isMaxLevel = true;
					}
					level = GameData.DoubleJumpLevel;
					duration = PlayerData.DoubleJumpLengths[GameData.DoubleJumpLevel];
					break;
				}
				case MenuShop.ItemType.Score_Doubler:
				{
					if (GameData.ScoreDoublerLevel < PlayerData.ScoreDoublerPrices.Length)
					{
						price = PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel];
					}
					else
					{
						isMaxLevel = true;
					}
					level = GameData.ScoreDoublerLevel;
					duration = PlayerData.ScoreDoublerLengths[GameData.ScoreDoublerLevel];
					break;
				}
			}
			if (!isMaxLevel)
			{
				this.PriceTextBack.text = price.ToString("N0");
				this.PriceTextFront.text = this.PriceTextBack.text;
			}
			else
			{
				this.PriceTextBack.text = "Max";
				this.PriceTextFront.text = this.PriceTextBack.text;
			}
			for (int i = 0; i < this.FullLevels.Length; i++)
			{
				// With level 2 and five sprites, indices 0 and 1 are shown and 2 to 4 are hidden.
				if (i >= level)
				{
					this.FullLevels[i].gameObject.SetActive(false);
				}
				else
				{
					this.FullLevels[i].gameObject.SetActive(true);
				}
			}
			this.LevelText.text = string.Concat("Level ", level);
			this.DurationText.text = string.Empty;
		}

		public void BuyButtonOnClick()
		{
			this.PurchaseItem(this.itemType);
			// Redraws the whole row, because a purchase changes the price, the level and possibly
			// the max state.
			this.SetPriceAndDescription();
		}

		public event Action<MenuShop.ItemType> PurchaseItem;
	}
}
