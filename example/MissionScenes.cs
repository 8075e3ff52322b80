using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The mission pages of the UI scene, with three stripes each but sc_missions2, the
	/// achievements page with a stripe an achievement, the mission pop-up and the finished
	/// missions gauge.
	/// </summary>
	private static void buildMissionPages()
	{
		MissionPage quests = missionPage( "sc_missions", "boss" );
		page( "showInfinite", quests.transform );
		controlled( quests, stripe( quests, 0 ), stripe( quests, 1 ), stripe( quests, 2 ) );
		MissionPage achievements = missionPage( "sc_achievements", null );
		achievements.achievementPage = true;
		quests.group = missionPage( "sc_missions2", null ).group = achievements.group = "menuSections";
		for( int i = 0; i < 6; i++ )
			stripe( achievements, i );
		MissionPage debrief = missionPage( "sc_debrief_missions", "sc_boss" );
		debrief.isDebrief = true;
		debrief.gameObject.AddComponent<ControllerInterface>();
		for( int i = 0; i < 3; i++ )
			stripe( debrief, i );
		text( "missionsMeterDebriefing", debrief.transform, null );
		button( "bt_missionContinue", "goOnMissions", page( "missionContinueButton" ).transform );

		Transform popup = page( "missionPopup" ).transform;
		text( "missionPopupTitle", popup, null );
		text( "missionPopupDescription", popup, "" );
		add<UI>( "missionPopupPic", popup ).gameObject.AddComponent<tk2dSprite>();
	}

	/// <summary>
	/// A page with a MissionPageController has a child page, in the group "beatBoss", for the boss.
	/// </summary>
	private static MissionPage missionPage( string name, string boss )
	{
		pageNames.Add( name );
		MissionPage missions = add<MissionPage>( name );
		missions.gameObject.AddComponent<Tween2PhasesPageAddon>();
		if( boss != null )
		{
			page( boss, missions.transform ).group = "beatBoss";
			missions.gameObject.AddComponent<MissionPageController>();
		}
		return missions;
	}

	/// <summary>
	/// A stripe and the parts that its controller looks up; returns its skip button.
	/// </summary>
	private static GameObject stripe( MissionPage page, int slot )
	{
		GameObject go = obj( "stripe" + slot, page.transform );
		go.AddComponent<MissionStripe>().slot = slot;
		go.AddComponent<StripeTimeline>();
		go.AddComponent<MissionStripeController>();
		add<StripeTimeline>( "shop_item_symb", go.transform );
		add<tk2dSprite>( "flash", go.transform );
		add<tk2dSprite>( "glow", obj( "missionGlow", go.transform ).transform );
		add<tk2dSprite>( "pic", go.transform );
		foreach( string part in new[] { "description", "progress" } )
		{
			tk2dTextMesh mesh = add<tk2dTextMesh>( part, go.transform );
			mesh.font = font;
		}
		go.transform.FindChild( "description" ).gameObject.AddComponent<Translator>();
		return add<MissionItem_button>( "button", go.transform ).gameObject;
	}
}

/// <summary>
/// A stripe's blank Timeline, with the labels that the mission scripts play.
/// </summary>
public class StripeTimeline : Timeline
{
	protected override void getFile()
	{
		base.getFile();
		foreach( string label in new[] { "cleared", "hide", "show", "select", "unselect" } )
			labels[label] = 0;
	}
}
