/// <summary>
/// Sends what a run came to, once its debrief ends.
/// </summary>
public static class FlurryEndSession
{
	public static void SendSession()
	{
		Flurry.addParam( "mode", Global.infiniteMode ? "infinite" : "normal" );
		Flurry.addParam( "distance", FPI.runDistance.ToString() );
		Flurry.addParam( "gold", ( FPI.goldGiven + FPI.goldGiven2 ).ToString() );
		Flurry.addParam( "floor", FPI.lastFloor.ToString() );
		Flurry.addParam( "num_died", Master.stats.numdied.ToString() );
		Flurry.logEvent( "end_session" );
	}
}
