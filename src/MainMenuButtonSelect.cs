using UnityEngine;

/// <summary>
/// How a menu button looks: lit while the controller is on it or while it is the chosen language.
/// </summary>
public class MainMenuButtonSelect : MonoBehaviour
{
	private bool lit;
	private bool _selectedForLang;

	public bool selectedForLang
	{
		get { return _selectedForLang; }
		set
		{
			_selectedForLang = value;
			look();
		}
	}

	private void highlight()
	{
		lit = true;
		look();
	}

	private void unhighlight()
	{
		lit = false;
		look();
	}

	private void look()
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if( sprite != null )
			sprite.color = lit || _selectedForLang ? Color.white : new Color( .6f, .6f, .6f, 1 );
	}
}
