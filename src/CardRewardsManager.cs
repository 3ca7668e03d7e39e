using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the weighted prizes of the mystery cards and draws from them. Big coin prizes are rare,
/// small ones common; a characterToken card draws again among the tokens still collectable.
/// </summary>
public class CardRewardsManager
{
    /// <summary>
    /// Tokens of one character or bike needed to complete it.
    /// </summary>
    private const int TOKENS_TO_UNLOCK = 5;

    public List<CardRewards> CardRewardList = new List<CardRewards>
    {
        new CardRewards(CardRewards.RewardType.coins250k, 1f),
        new CardRewards(CardRewards.RewardType.coins10k, 3f),
        new CardRewards(CardRewards.RewardType.coins5k, 5f),
        new CardRewards(CardRewards.RewardType.coins2k, 8f),
        new CardRewards(CardRewards.RewardType.coins1k, 10f),
        new CardRewards(CardRewards.RewardType.coins500, 12f),
        new CardRewards(CardRewards.RewardType.coins400, 13f),
        new CardRewards(CardRewards.RewardType.coins300, 14f),
        new CardRewards(CardRewards.RewardType.coins200, 15f),
        new CardRewards(CardRewards.RewardType.gems5, 2f),
        new CardRewards(CardRewards.RewardType.gems2, 4f),
        new CardRewards(CardRewards.RewardType.gems1, 6f),
        new CardRewards(CardRewards.RewardType.headStart5, 2f),
        new CardRewards(CardRewards.RewardType.headStart3, 4f),
        new CardRewards(CardRewards.RewardType.headStart1, 8f),
        new CardRewards(CardRewards.RewardType.bonusBlast1, 8f),
        new CardRewards(CardRewards.RewardType.bonusBlast3, 4f),
        new CardRewards(CardRewards.RewardType.bonusBlast5, 2f),
        new CardRewards(CardRewards.RewardType.helmets10, 1f),
        new CardRewards(CardRewards.RewardType.helmets5, 3f),
        new CardRewards(CardRewards.RewardType.helmets3, 5f),
        new CardRewards(CardRewards.RewardType.helmets2, 7f),
        new CardRewards(CardRewards.RewardType.helmets1, 9f),
        new CardRewards(CardRewards.RewardType.characterToken, 10f),
    };

    public List<TokenRewards> TokenRewardList = new List<TokenRewards>
    {
        new TokenRewards(new Tokens(Tokens.TokenType.ERICA, TOKENS_TO_UNLOCK), 1f),
        new TokenRewards(new Tokens(Tokens.TokenType.COREY, TOKENS_TO_UNLOCK), 1f),
        new TokenRewards(new Tokens(Tokens.TokenType.BUBBLES, TOKENS_TO_UNLOCK), 1f),
        new TokenRewards(new Tokens(Tokens.TokenType.ERICA_BIKE, TOKENS_TO_UNLOCK), 1f),
        new TokenRewards(new Tokens(Tokens.TokenType.COREY_BIKE, TOKENS_TO_UNLOCK), 1f),
        new TokenRewards(new Tokens(Tokens.TokenType.BUBBLES_BIKE, TOKENS_TO_UNLOCK), 1f),
    };

    /// <summary>
    /// characterToken takes part only while a token with some weight can still be received, so
    /// GetRandomTokenReward always has something to give.
    /// </summary>
    public CardRewards GetRandomCardReward()
    {
        bool tokenLeft = TokenRewardList.Exists(t => t.token.CanReceive && t.Chance > 0f);
        return PickWeighted(CardRewardList.FindAll(c => tokenLeft || c.Reward != CardRewards.RewardType.characterToken));
    }

    /// <summary>
    /// Draws among the tokens that are not yet complete; null when none is left.
    /// </summary>
    public TokenRewards GetRandomTokenReward()
    {
        return PickWeighted(TokenRewardList.FindAll(t => t.token.CanReceive));
    }

    /// <summary>
    /// Rolls a point in the total weight and walks the entries until it falls inside one. An entry
    /// of weight 0 is skipped; a roll landing on the very end goes to the last weighted entry.
    /// </summary>
    private static T PickWeighted<T>(List<T> entries) where T : class, WeightedInterface
    {
        float total = 0f;
        foreach (T entry in entries)
            total += entry.Chance;

        float roll = Random.Range(0f, total);
        T picked = null;
        foreach (T entry in entries)
        {
            if (entry.Chance <= 0f)
                continue;

            picked = entry;
            if (roll < entry.Chance)
                break;
            roll -= entry.Chance;
        }
        return picked;
    }
}
