// Stand-in for the engine's scene loading: builds the game's scene in code — the objects the
// scripts look up, their serialized fields filled with blank objects, and the data the scene file
// would hold (the shop's rows, the three mystery cards, the house-ad slot).
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Power-up level pips per shop row, one per price level.
	/// </summary>
	private const int LevelPips = 5;

	/// <summary>
	/// The slot name the game server's ad list uses.
	/// </summary>
	public const string HouseAdSlot = "MainMenu";

	public static NMenuManager Build()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		Add<AudioManager>();
		Add<GameAudioController>();
		Add<csGranRun>();
		Add<GamePlayer>();
		Add<KidozRewardedAds>();
		Add<AVHouseAdManager>();
		Add<AVRatingsManagerAndroid>();
		Add<AVMsgBox>();
		NMenuManager manager = Add<NMenuManager>();

		BuildMainMenu(manager.m_MenuMain);
		BuildShop(manager.m_MenuShop);
		BuildFreeCoinGem(manager.m_MenuFreeCoinGem);
		BuildResurrection(manager.m_MenuResurrection);
		BuildMysteryCards(manager.m_MenuMysteryCard);
		manager.m_MenuCardCharacterUnlock.Starburst.AddComponent<Animation>();
		BuildHouseAdSlot(manager.m_MenuOptions.gameObject);
		return manager;
	}

	private static T Add<T>() where T : Component
	{
		T component = new GameObject(typeof(T).Name).AddComponent<T>();
		SerializedFields.Fill(component);
		return component;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Each button sits in the object the menu slides in and out.
	/// </summary>
	private static void BuildMainMenu(MenuMain menu)
	{
		Nest(menu.TapToPlayObject, menu.TapToPlay);
		Nest(menu.SettingsObject, menu.Settings);
		Nest(menu.RobotButtonObject, menu.RobotButton);
		Nest(menu.DailyObject, menu.Daily);
		Nest(menu.FriendsObject, menu.Friends);
		Nest(menu.CharactersObject, menu.Characters);
		Nest(menu.ShopObject, menu.Shop);
		Nest(menu.FreeButtonObject, menu.FreeStuff, menu.FreeStuffFront, menu.FreeStuffBack);
		Nest(menu.PaintSplatObject, menu.PaintSplat);
	}

	/// <summary>
	/// Each revive button, with its texts, sits in the object the menu shows or hides.
	/// </summary>
	private static void BuildResurrection(MenuResurrection menu)
	{
		Nest(menu.GemButton, menu.ButtonSaveMe, menu.GemsCostTextFront, menu.GemsCostTextBack);
		Nest(menu.TutorialButton, menu.ButtonTutorial);
		Nest(menu.VideoButton, menu.ButtonVideo);
		Nest(menu.CurrentGemsObject, menu.CurrentGems);
	}

	/// <summary>
	/// The four boosts and the four levelled power-ups, each row named after its item.
	/// </summary>
	private static void BuildShop(MenuShop shop)
	{
		MenuShop.ItemType[] consumables = { MenuShop.ItemType.Helmet, MenuShop.ItemType.SuperBoost, MenuShop.ItemType.BonusBlast, MenuShop.ItemType.MysteryCard };
		shop.ConsumableItems = new MenuShop.ShopConsumable[consumables.Length];
		for (int i = 0; i < consumables.Length; i++)
		{
			shop.ConsumableItems[i] = new MenuShop.ShopConsumable { itemType = consumables[i] };
			SerializedFields.Fill(shop.ConsumableItems[i], Child(shop.PowerupScroll, consumables[i].ToString()));
		}

		MenuShop.ItemType[] powerups = { MenuShop.ItemType.Magnet, MenuShop.ItemType.Glider, MenuShop.ItemType.Double_Jump, MenuShop.ItemType.Score_Doubler };
		shop.PowerupItems = new MenuShop.ShopPowerup[powerups.Length];
		for (int i = 0; i < powerups.Length; i++)
		{
			GameObject row = Child(shop.PowerupScroll, powerups[i].ToString());
			MenuShop.ShopPowerup item = new MenuShop.ShopPowerup { itemType = powerups[i], FullLevels = new tk2dSprite[LevelPips] };
			for (int level = 0; level < LevelPips; level++)
				item.FullLevels[level] = Child(row, "Level" + (level + 1)).AddComponent<tk2dSprite>();
			SerializedFields.Fill(item, row);
			shop.PowerupItems[i] = item;
		}
	}

	/// <summary>
	/// Each social and video offer, its button and reward texts, sits in the holder the screen hides
	/// once the offer is claimed.
	/// </summary>
	private static void BuildFreeCoinGem(MenuFreeCoinGem menu)
	{
		Nest(menu.FacebookHolder, menu.LikeFacebook, menu.FacebookRewardFront, menu.FacebookRewardBack);
		Nest(menu.TwitterHolder, menu.LikeTwitter, menu.TwitterRewardFront, menu.TwitterRewardBack);
		Nest(menu.VideoAdHolder, menu.WatchVideo, menu.VideoAdRewardFront, menu.VideoAdRewardBack);
	}

	private static void Nest(GameObject holder, params Component[] parts)
	{
		foreach (Component part in parts)
			part.transform.parent = holder.transform;
	}

	/// <summary>
	/// Each card, with its button, sits under a holder that the card screen moves to the centre when
	/// it is picked.
	/// </summary>
	private static void BuildMysteryCards(MenuMysteryCard menu)
	{
		menu.Starburst.AddComponent<Animation>();
		menu.Cards = new MenuMysteryCard.MysteryCard[3];
		for (int i = 0; i < menu.Cards.Length; i++)
		{
			MenuMysteryCard.MysteryCard card = new MenuMysteryCard.MysteryCard();
			card.Card = Child(Child(menu.Holder, "Card" + i), "Card");
			card.Card.AddComponent<Animation>();
			SerializedFields.Fill(card, card.Card);
			menu.Cards[i] = card;
		}
		Nest(menu.Cards[0].Card, menu.CardButton0);
		Nest(menu.Cards[1].Card, menu.CardButton1);
		Nest(menu.Cards[2].Card, menu.CardButton2);
	}

	/// <summary>
	/// One house-ad slot, on the settings screen.
	/// </summary>
	private static void BuildHouseAdSlot(GameObject parent)
	{
		GameObject slot = Child(parent, "HouseAd");
		// Woken once its settings are in, as a scene file would hand them over.
		slot.SetActive(false);
		slot.AddComponent<Renderer>();
		slot.AddComponent<tk2dUIItem>();
		AVAdRenderer renderer = slot.AddComponent<AVAdRenderer>();
		renderer.slotName = HouseAdSlot;
		renderer.defaultLocationAndroid = AVAppConstants.AndroidPackageName;
		slot.SetActive(true);
	}
}
