/// <summary>
/// One prize a mystery card can give, with Chance as its weight in the draw.
/// </summary>
public class CardRewards : WeightedInterface
{
    /// <summary>
    /// Every prize MenuMysteryCard knows how to credit. characterToken hands on to a second draw
    /// among the tokens.
    /// </summary>
    public enum RewardType
    {
        coins250k,
        coins10k,
        coins5k,
        coins2k,
        coins1k,
        coins500,
        coins400,
        coins300,
        coins200,
        gems5,
        gems2,
        gems1,
        headStart5,
        headStart3,
        headStart1,
        bonusBlast1,
        bonusBlast3,
        bonusBlast5,
        helmets10,
        helmets5,
        helmets3,
        helmets2,
        helmets1,
        characterToken
    }

    public RewardType Reward;
    public float Chance { get; set; }

    public CardRewards(RewardType reward, float chance)
    {
        Reward = reward;
        Chance = chance;
    }
}
