/*
 * Buys the card screen from the shop and checks what a card tap credits and which screen follows.
 * It also checks how the rewards manager picks cards and tokens by their chance values. Holdings
 * snapshots six saved totals so a test can see that exactly one changed. Rewards reads the
 * screen's private manager by reflection so a test can rig its chances before a tap. The last two
 * tests build a CardRewardsManager directly and sample its random picks many times.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The mystery cards and their rewards, the character-unlock, high-score and Santa screens.
/// </summary>
public class MysteryCardTests
{
	/// <summary>
	/// The card screen bought in the shop, its three cards dealt.
	/// </summary>
	private static MenuMysteryCard OpenCards(TestGame game)
	{
		game.PastLoading();
		// Exactly the card price in coins, enough for the buy to go through.
		GameData.CoinsToSpend = PlayerData.MysteryCardPrice;
		game.Tap("Shop");
		game.Wait(1f);
		game.Tap("MysteryCard/BuyButton");
		game.Wait(1.5f);
		return game.Menus.m_MenuMysteryCard;
	}

	/// <summary>
	/// The card screen's own rewards manager, made when it first starts.
	/// </summary>
	private static CardRewardsManager Rewards(MenuMysteryCard menu)
	{
		// The field is private and not public-facing, so it is read by reflection, and the name
		// must match it exactly.
		FieldInfo field = typeof(MenuMysteryCard).GetField("cardRewardsManager", BindingFlags.NonPublic | BindingFlags.Instance);
		return (CardRewardsManager)field.GetValue(menu);
	}

	/// <summary>
	/// What the player saved: coins, gems, super boosts, bonus blasts, helmets and all tokens.
	/// </summary>
	private static int[] Holdings()
	{
		// All tokens are summed into one entry, so a token reward of any character changes that
		// single number.
		int tokens = new CardRewardsManager().TokenRewardList.Sum(r => r.token.CurrentTokens);
		return new[] { PlayerData.Coins, PlayerData.Gems, PlayerData.SuperBoost, PlayerData.DeathRocket, PlayerData.Helmet, tokens };
	}

	[Fact]
	public void ACardTapCreditsOneRewardAndSavesIt()
	{
		using (TestGame game = new TestGame())
		{
			MenuMysteryCard menu = OpenCards(game);
			int[] before = Holdings();
			game.Tap("CardButton0");
			int[] after = Holdings();
			// Exactly one of the six totals changed: one reward, credited once.
			Assert.Single(Enumerable.Range(0, before.Length), i => after[i] != before[i]);
			Assert.NotEqual(string.Empty, menu.PrizeText.text);
			Assert.Equal(menu.PrizeText.text, menu.PrizeTextBack.text);
			Assert.True(menu.YouWon.activeSelf);
			// The two cards not tapped play their Hide clip.
			Assert.True(menu.Cards[1].Card.GetComponent<Animation>().IsPlaying("Hide"));
			Assert.True(menu.Cards[2].Card.GetComponent<Animation>().IsPlaying("Hide"));

			// A second tap, on any card, grants nothing.
			game.Tap("CardButton2");
			Assert.Equal(after, Holdings());

			// Tap-to-continue is still hidden at 0.5 seconds and can be tapped by 1.1, and the tap
			// returns to the shop.
			game.Wait(0.5f);
			Assert.False(menu.TapToContinue.gameObject.activeSelf);
			game.Wait(0.6f);
			game.Tap("TapToContinue");
			game.Wait(0.5f);
			Assert.Equal(new[] { "MenuMain", "MenuShop" }, game.Stack);

			// Restart reloads the game, so equal holdings afterwards show the reward was saved.
			game.Restart();
			Assert.Equal(after, Holdings());
		}
	}

	[Fact]
	public void TheLastTokenOfACharacterShowsTheUnlockScreen()
	{
		using (TestGame game = new TestGame())
		{
			MenuMysteryCard menu = OpenCards(game);
			CardRewardsManager rewards = Rewards(menu);
			// Only token cards can be dealt, and every token is full except ERICA's, which is one
			// short, so the tap must give ERICA's last token.
			rewards.CardRewardList.ForEach(c => c.Chance = c.Reward == CardRewards.RewardType.characterToken ? 1f : 0f);
			foreach (TokenRewards reward in rewards.TokenRewardList)
				reward.token.CurrentTokens = reward.token.MaxTokens - (reward.token.Token == Tokens.TokenType.ERICA ? 1 : 0);

			game.Tap("CardButton1");
			Assert.Equal("1 ERICA TOKEN!", menu.PrizeText.text);
			game.Wait(1.1f);
			game.Tap("TapToContinue");
			game.Wait(0.5f);
			// Filling a character's tokens pushes the unlock screen over the shop, with the rider
			// alone in its holder playing IdleStart. Its continue pops it.
			Assert.Equal(new[] { "MenuMain", "MenuShop", "MenuCardCharacterUnlock" }, game.Stack);
			GameObject rider = game.Menus.m_MenuCardCharacterUnlock.CharacterHolder.transform.Cast<Transform>().Single().gameObject;
			Assert.True(rider.GetComponent<Animation>().IsPlaying("IdleStart"));

			game.Tap("TapToContinue");
			Assert.Equal(new[] { "MenuMain", "MenuShop" }, game.Stack);
		}
	}

	[Fact]
	public void TheHighScoreScreenShowsTheRunsRiderAndBestScore()
	{
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			// The selected rider and board decide the model the high-score screen builds.
			PlayerData.CharacterSelected = (int)BMXCharacterBikeIds.Characters.ERIC;
			PlayerData.BikeSelected = HoverboardData.SkaterGirlHoverboard.CharacterId;
			game.Tap("TapToPlay");
			game.Wait(1f);
			GameData.AddScoreToRun(1234);
			UnityEngine.Object.FindObjectOfType<GamePlayer>().SendToDeathMenu();

			MenuHighScore menu = game.Menus.m_MenuHighScore;
			Assert.Equal("MenuHighScore", game.Stack.Last());
			Assert.Equal("1234", menu.HighScore.text);
			GameObject rider = menu.CharacterHolder.transform.Cast<Transform>().Single().gameObject;
			// The rider object is named after the last segment of its prefab path, and exactly one
			// of its children is named after the board's path.
			Assert.StartsWith(BMXBikeCharacterPrefabPaths.ERIC.Split('/').Last(), rider.name);
			Assert.Single(rider.transform.Cast<Transform>(), t => t.name.StartsWith(BMXBikeCharacterPrefabPaths.SKATER_GIRL_HOVERBOARD.Split('/').Last()));

			// After 4.5 seconds the music is playing at full volume, and continue leaves the death
			// menu on top.
			game.Wait(4.5f);
			Assert.True(GameAudioController.Instance.MusicSource.isPlaying);
			Assert.True(GameAudioController.Instance.MusicSource.volume >= 0.99f);
			game.Tap("TapToContinue");
			Assert.Same(game.Menus.m_MenuDeath, game.Menus.TopMenu);
		}
	}

	[Fact]
	public void TheSantaPopupShowsTokensAndDaysAndCloses()
	{
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			SantaToken.Instance.CurrentTokens = 3;
			game.Menus.PushMenu(game.Menus.m_MenuSantaPopup);
			game.Wait(0.5f);
			MenuSantaPopup popup = game.Menus.m_MenuSantaPopup;
			// Three tokens read as 3/max on the front label, and the back label gives the days
			// left of the season.
			Assert.Equal("3/" + SantaToken.Instance.MaxTokens, popup.BoxAmountFront.text);
			Assert.Equal("ONLY " + GameData.DaysRemainOfChristmas + " DAYS REMAINING!", popup.TimeRemainBack.text);
			game.Tap("CloseButton");
			game.Wait(0.5f);
			Assert.Equal(new[] { "MenuMain" }, game.Stack);
		}
	}

	[Fact]
	public void ChanceDecidesTheCardReward()
	{
		using (new TestGame(false))
		{
			CardRewardsManager rewards = new CardRewardsManager();
			// The card with the highest chance, set to 0, never appears in 2000 draws. Then each
			// card in turn, given 5 while the rest are 0, is drawn every time.
			CardRewards heaviest = rewards.CardRewardList.OrderBy(c => c.Chance).Last();
			heaviest.Chance = 0f;
			Assert.DoesNotContain(heaviest, Enumerable.Range(0, 2000).Select(i => rewards.GetRandomCardReward()));

			foreach (CardRewards only in rewards.CardRewardList)
			{
				rewards.CardRewardList.ForEach(c => c.Chance = c == only ? 5f : 0f);
				Assert.All(Enumerable.Range(0, 50), i => Assert.Same(only, rewards.GetRandomCardReward()));
			}
		}
	}

	[Fact]
	public void AFullTokenIsNeverPicked()
	{
		using (new TestGame(false))
		{
			CardRewardsManager rewards = new CardRewardsManager();
			foreach (TokenRewards reward in rewards.TokenRewardList)
				reward.token.CurrentTokens = reward.token.Token == Tokens.TokenType.COREY ? 0 : reward.token.MaxTokens;
			// With only COREY short of its maximum, every one of 200 token picks is COREY.
			Assert.All(Enumerable.Range(0, 200), i => Assert.Equal(Tokens.TokenType.COREY, rewards.GetRandomTokenReward().token.Token));

			// With every token full, no character-token card is dealt at all.
			Tokens corey = rewards.TokenRewardList.Find(r => r.token.Token == Tokens.TokenType.COREY).token;
			corey.CurrentTokens = corey.MaxTokens;
			Assert.Null(rewards.GetRandomTokenReward());
			// Even at a chance of 1000, the token card is not drawn once GetRandomTokenReward has
			// nothing left to give.
			rewards.CardRewardList.Find(c => c.Reward == CardRewards.RewardType.characterToken).Chance = 1000f;
			Assert.All(Enumerable.Range(0, 200), i => Assert.NotEqual(CardRewards.RewardType.characterToken, rewards.GetRandomCardReward().Reward));
		}
	}
}
