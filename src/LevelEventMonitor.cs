/// <summary>
/// The doors reached in the current run.
/// </summary>
public static class LevelEventMonitor
{
	public static int numDoors;
}
