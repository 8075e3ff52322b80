using UnityEngine;

/// <summary>
/// One row of a missions page: it shows the mission of its slot, or an achievement, and tells its
/// MissionStripeController what to play.
/// </summary>
public class MissionStripe : MonoBehaviour
{
	public int slot;
	public bool achievement;

	public MissionSlot infos
	{
		get { return achievement ? MissionMaster.achievements[slot] : MissionMaster.slots[slot]; }
	}

	public bool cleared
	{
		get { return infos.mission != null && infos.mission.missionStatus == MissionStatus.finished; }
	}

	/// <summary>
	/// A mission still to do whose skip price the gold covers.
	/// </summary>
	public bool canBeBought( int golds )
	{
		MissionVO m = infos.mission;
		return m != null && m.missionStatus == MissionStatus.available && golds >= m.skipFor;
	}

	/// <summary>
	/// A skipped mission counts as done in full.
	/// </summary>
	public void buy()
	{
		infos.mission.advancement = infos.mission.goal;
		update( false, false );
	}

	/// <summary>
	/// Shows the mission; the skip button stays only for a mission still to do. renewed: the slot
	/// has just been refilled, and an empty one ends there ("showNoMission"). highlight: a cleared
	/// mission flashes and pays its reward.
	/// </summary>
	public void update( bool renewed, bool highlight )
	{
		MissionVO m = infos.mission;
		transform.FindChild( "button" ).gameObject.SetActive( m != null && m.missionStatus == MissionStatus.available );
		if( m == null )
		{
			SendMessage( renewed ? "showNoMission" : "onUnavailable" );
			return;
		}
		tk2dTextMesh text = transform.FindChild( "description" ).GetComponent<tk2dTextMesh>();
		text.text = m.description;
		text.GetComponent<Translator>().translate();
		text = transform.FindChild( "progress" ).GetComponent<tk2dTextMesh>();
		text.text = Mathf.Min( m.advancement, m.goal ) + " / " + m.goal + "   " + m.skipFor;
		text.Commit();
		tk2dSprite pic = transform.FindChild( "pic" ).GetComponent<tk2dSprite>();
		pic.spriteId = pic.GetSpriteIdByName( m.pic );
		if( highlight && cleared )
			SendMessage( "highlightOnCleared" );
	}

	public void finishHighlight()
	{
		transform.parent.GetComponent<MissionPage>().stripeHighlighted();
	}
}
