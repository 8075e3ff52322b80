/// <summary>
/// The shop's upgrades as a whole.
/// </summary>
public static class ShopItem
{
	/// <summary>
	/// Brings "KNIGHT OF THE ROUND TABLE" up to the number of upgrade levels bought.
	/// </summary>
	public static void checkForAllBought()
	{
		MainCharStatsVO s = Master.stats.mainStats;
		int bought = s.boots + s.armor + s.sword + s.rocket + s.extraction + s.oil + s.bonus + s.luck + s.potion;
		int counted = MissionMaster.getAchievement( "KNIGHT OF THE ROUND TABLE" ).advancement;
		if( bought > counted )
			MissionMaster.incrementMission( "allBought", bought - counted );
	}
}
