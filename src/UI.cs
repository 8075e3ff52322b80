using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every element of the UI scene registers under its object's name, so pages and items are looked
/// up by name.
/// </summary>
public class UI : MonoBehaviour
{
	private static Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

	public static bool exists
	{
		get { return items.Count > 0; }
	}

	protected virtual void Awake()
	{
		items[name] = gameObject;
	}

	/// <summary>
	/// Starts the menus on the next frame, once every element of the UI scene is awake: the UI
	/// stays through level loads, every page starts hidden, then FPI sets up the title.
	/// </summary>
	public static void begin()
	{
		PuppetMaster.WaitToDo( () =>
		{
			foreach( GameObject item in items.Values )
				DontDestroyOnLoad( item );
			foreach( Page page in pages )
				page.gameObject.SetActive( false );
			FPI.instance.init();
			FPI.instance.begin();
		}, 0 );
	}

	protected static IEnumerable<Page> pages
	{
		get { return items.Values.Where( item => item ).Select( item => item.GetComponent<Page>() ).Where( page => page != null ); }
	}

	public static Page getPage( string name )
	{
		GameObject item = getItem( name );
		return item == null ? null : item.GetComponent<Page>();
	}

	public static GameObject getItem( string name )
	{
		GameObject item;
		items.TryGetValue( name, out item );
		return item;
	}

	/// <summary>
	/// The page that holds the item.
	/// </summary>
	public static Page getParent( GameObject item )
	{
		for( Transform t = item.transform.parent; t != null; t = t.parent )
			if( t.GetComponent<Page>() != null )
				return t.GetComponent<Page>();
		return null;
	}

	public static void showGroup( string group, bool instant = false )
	{
		foreach( Page page in pages.Where( p => p.group == group ).ToArray() )
			page.show( true, instant );
	}

	public static void hideGroup( string group, bool instant = false )
	{
		foreach( Page page in pages.Where( p => p.group == group ).ToArray() )
			page.hide( instant );
	}

	/// <summary>
	/// Puts the text in the item's text mesh; an item with a Translator takes it as a key to
	/// translate.
	/// </summary>
	public static void setText( string item, string text )
	{
		tk2dTextMesh mesh = getItem( item ).GetComponent<tk2dTextMesh>();
		mesh.text = text;
		Translator translator = mesh.GetComponent<Translator>();
		if( translator != null )
			translator.translate();
		else
			mesh.Commit();
	}

	public static void enableAllButtons()
	{
		foreach( Button button in buttons )
			button.enabled = true;
	}

	/// <summary>
	/// Only the buttons whose object has that tag still answer.
	/// </summary>
	public static void disableAllButtonsButTag( string tag )
	{
		foreach( Button button in buttons )
			button.enabled = button.gameObject.tag == tag;
	}

	private static IEnumerable<Button> buttons
	{
		get { return items.Values.Where( item => item ).SelectMany( item => item.GetComponents<Button>() ); }
	}

	/// <summary>
	/// Calls the FPI method of that name with this element, or with its page when it sits on a
	/// page's own object.
	/// </summary>
	protected void call( string action )
	{
		typeof( FPI ).GetMethod( action ).Invoke( FPI.instance, new object[] { GetComponent<Page>() ?? (UI)this } );
	}
}
