using System.Collections.Generic;

/// <summary>
/// The gold shop's sections that hold something the player can pay for; each shows the group
/// "canBuy_" + its name.
/// </summary>
public static class Shop
{
	private static HashSet<string> buyable = new HashSet<string>();

	public static void sectionCanBeBought( string section )
	{
		if( buyable.Add( section ) )
			UI.showGroup( "canBuy_" + section );
	}

	/// <summary>
	/// Forgets the marks and asks every section again through "checkCanBeBought".
	/// </summary>
	public static void checkIfSomethingCanBeBought()
	{
		foreach( string section in buyable )
			UI.hideGroup( "canBuy_" + section );
		buyable.Clear();
		Master.caller.Call( "checkCanBeBought" );
	}
}
