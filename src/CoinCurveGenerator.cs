/// <summary>
/// Lays coins along the arc of a jump; AVCoinCurveDefinition names which jump.
/// </summary>
public class CoinCurveGenerator
{
	public enum JumpType
	{
		Single,
		Double
	}
}
