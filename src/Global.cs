/// <summary>
/// The flags of the run being played.
/// </summary>
public class Global
{
	/// <summary>
	/// The level music, "Level N Normal".
	/// </summary>
	public static int songNum = 1;
	public static bool finishedBoss;
	public static bool infiniteMode;
}
