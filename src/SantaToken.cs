/// <summary>
/// The holiday Santa tokens; the Santa popup shows their count as "current/max".
/// </summary>
public static class SantaToken
{
    public static readonly Tokens Instance = new Tokens(Tokens.TokenType.SANTA, 10);
}
