/// <summary>
/// Where a mission or an achievement stands: a mission is available until it is finished; an
/// achievement stays "achievement" until it is obtained, then it is finished.
/// </summary>
public enum MissionStatus
{
	available,
	finished,
	achievement
}
