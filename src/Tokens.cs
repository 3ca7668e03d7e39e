using UnityEngine;

/// <summary>
/// One kind of collectable token and the player's saved count of it. Once MaxTokens are held the
/// kind is complete and can no longer be received.
/// </summary>
public class Tokens
{
    public enum TokenType
    {
        ERICA,
        COREY,
        BUBBLES,
        ERICA_BIKE,
        COREY_BIKE,
        BUBBLES_BIKE,
        SANTA
    }

    public TokenType Token { get; private set; }
    public int MaxTokens { get; private set; }

    public Tokens(TokenType token, int maxTokens)
    {
        Token = token;
        MaxTokens = maxTokens;
    }

    /// <summary>
    /// Kept in PlayerPrefs under a key made from the type, so every Tokens of one type shares the
    /// count. Writing it does not save to disk; PlayerData.SaveAll does.
    /// </summary>
    public int CurrentTokens
    {
        get { return PlayerPrefs.GetInt(SaveKey); }
        set { PlayerPrefs.SetInt(SaveKey, value); }
    }

    public bool CanReceive
    {
        get { return CurrentTokens < MaxTokens; }
    }

    private string SaveKey
    {
        get { return "Tokens" + Token; }
    }
}
