/// <summary>
/// One of the three places that hold a current mission (or the place of an achievement). A
/// disabled slot is not advanced until its mission's reset trigger.
/// </summary>
public class MissionSlot
{
	public MissionVO mission;
	public bool disabled;

	public MissionSlot( MissionVO mission = null )
	{
		this.mission = mission;
	}

	public void disableMission()
	{
		disabled = true;
	}
}
