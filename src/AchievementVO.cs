/// <summary>
/// An achievement: a mission that is never given to a slot, always advances, and is reported to
/// the game centre under its title.
/// </summary>
public class AchievementVO : MissionVO
{
	public string title;

	public AchievementVO( string title, string description, string trigger, string pic, int goal )
		: base( null, trigger, 0, description, goal, 0 )
	{
		this.title = title;
		this.pic = pic;
	}

	internal override void reset()
	{
		base.reset();
		missionStatus = MissionStatus.achievement;
	}
}
