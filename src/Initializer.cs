using UnityEngine;

/// <summary>
/// The gameplay scene's entry: it starts the run when the menu calls "initializeGameplay", and it
/// stands on the level's ground, from which the run's distance is measured.
/// </summary>
public class Initializer : MonoBehaviour
{
	private void Awake()
	{
		GameMaster.caller.Listen( "initializeGameplay", begin );
	}

	/// <summary>
	/// A scene loaded again without a run in between, as from the main menu to the shop and back,
	/// leaves the old Initializer listening on the same caller; only the living one starts the run.
	/// </summary>
	private void begin()
	{
		if( this )
			GameMaster.init( this, Master.stats.mainStats );
	}
}
