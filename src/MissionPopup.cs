using UnityEngine;

/// <summary>
/// The toast of an accomplished mission or achievement: the page "missionPopup" shows for a while
/// with the picture, the translated description and, for an achievement, its title.
/// </summary>
public static class MissionPopup
{
	public static void showPopup( string pic, string description, bool isAchievement, string title )
	{
		Page page = UI.getPage( "missionPopup" );
		UI.getItem( "missionPopupTitle" ).SetActive( isAchievement );
		UI.setText( "missionPopupTitle", title );
		UI.setText( "missionPopupDescription", description );
		tk2dSprite sprite = UI.getItem( "missionPopupPic" ).GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName( pic );
		page.show();
		PuppetMaster.WaitToDo( () => page.hide(), 150, "missionPopup", ActiveState.Generic );
	}
}
