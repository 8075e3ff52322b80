using System.Globalization;

/// <summary>
/// A bonus that the run spawns between two distances: "gold", "bombs", "potion", "goodies" or
/// "cor", with a factor on its amount.
/// </summary>
public class BonusVO
{
	public readonly string type;
	public readonly int minDistance;
	public readonly int maxDistance;
	public readonly float factor;

	public BonusVO( string type, int minDistance, int maxDistance, float factor = 1 )
	{
		this.type = type;
		this.minDistance = minDistance;
		this.maxDistance = maxDistance;
		this.factor = factor;
	}

	public override string ToString()
	{
		return string.Join( ",", type, minDistance, maxDistance, factor.ToString( CultureInfo.InvariantCulture ) );
	}

	public static BonusVO Parse( string text )
	{
		string[] parts = text.Split( ',' );
		return new BonusVO( parts[0], int.Parse( parts[1] ), int.Parse( parts[2] ), float.Parse( parts[3], CultureInfo.InvariantCulture ) );
	}
}
