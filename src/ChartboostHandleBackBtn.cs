using UnityEngine;

/// <summary>
/// Passes app pause, teardown and the Android back key to Chartboost.
/// </summary>
public class ChartboostHandleBackBtn : MonoBehaviour
{
	void OnApplicationPause( bool paused )
	{
		Chartboost.CBBinding.pause( paused );
	}


	void OnDisable()
	{
		Chartboost.CBBinding.destroy();
	}
	
	
	public void Update()
	{
		if( Input.GetKeyUp( KeyCode.Escape ) )
		{
			// When Chartboost handles the back press (an ad was open), nothing else reacts to it.
			if( Chartboost.CBBinding.onBackPressed() )
				return;
			else
			{
				// Use this method to trigger UI that asks the user if they want to exit the app. If
				// the user does want to leave the app then simply call Application.Quit.
				Debug.Log( "put any response in here to the back button" );
			}
		}
	}
}
