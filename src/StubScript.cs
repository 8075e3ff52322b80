using UnityEngine;
using System.Collections;

/// <summary>
/// Loading scene. It loads UI in the background while the intro movie plays, then starts Master.
/// </summary>
public class StubScript : MonoBehaviour
{	
	public GameObject cam;
	private AsyncOperation async;

	public static int readiness = 0;

	private IEnumerator Start()
	{
		//The real science happens here:
		async = Application.LoadLevelAdditiveAsync( "UI" );
		//Prevent the scene to activate automatically
		async.allowSceneActivation = false;

		Handheld.PlayFullScreenMovie( "new_jb_intro(1136_640).mp4", Color.black, FullScreenMovieControlMode.Hidden );

		// Runs through PuppetMaster.WaitToDo and counts as one of the two readiness steps.
		// Finishing the scene load counts as the other.
		PuppetMaster.WaitToDo( start, 1 );

		//With this line, the co-routine will yield until the scene finished loading.
		yield return async;

		readiness++;
		checkIfReady();
	}

	private void start()
	{
		readiness++;
		//Finally, you want to activate yourSceneToLoad:
		async.allowSceneActivation = true;
		checkIfReady();

		// A "Clipped Sprite0" object must exist, or this throws.
		GameObject.Find( "Clipped Sprite0" ).transform.Translate( 0, 0, 30 );
	}

	private void onConfirm()
	{
		//Finally, you want to activate yourSceneToLoad:
		async.allowSceneActivation = true;
		checkIfReady();
	}

	private void checkIfReady()
	{
		if( readiness >= 2 )
		{
			Destroy( cam );
			Master.start( true );
		}
	}
}
