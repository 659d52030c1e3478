/*
 * Keeps one persistent object alive across scene loads and turns Unity lifecycle callbacks into
 * session ends and restarts on FlurryAndroidBinding.
 */
using UnityEngine;
using System;


[AddComponentMenu( "" )]
public class FlurryAndroidEventManager : MonoBehaviour
{
	private void Start()
	{}


	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad( gameObject );
	}


	private void OnApplicationPause( bool pauseStatus )
	{
		// Resuming passes null so the binding restarts with its stored key.
		if( pauseStatus )
			FlurryAndroidBinding.EndSession();
		else
			FlurryAndroidBinding.StartSession( null );
	}


	private void OnApplicationQuit()
	{
		FlurryAndroidBinding.EndSession();
	}


	// This can be called on a level load so we need to end session in this case as well.
	private void OnDestroy()
	{
		FlurryAndroidBinding.EndSession();
	}
}
