/// <summary>
/// A moving thing under gravity. basicGravity is the pull that enemies start with; the powerups
/// set it to their own.
/// </summary>
public class BasicEntity : BasicSimpleEntity
{
	public static float basicGravity = -.3f;
}
