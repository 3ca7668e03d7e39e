/// <summary>
/// One kind of token a characterToken card can give, with Chance as its weight in the draw.
/// </summary>
public class TokenRewards : WeightedInterface
{
    public Tokens token;
    public float Chance { get; set; }

    public TokenRewards(Tokens token, float chance)
    {
        this.token = token;
        Chance = chance;
    }
}
