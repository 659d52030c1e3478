/*
 * Forwards analytics calls from C# to the Android FlurryAgent class through Unity's JNI bridge.
 * The agent class and the Unity player class are looked up on first use and cached in static
 * fields, so every public method is static and needs no instance. StartSession stores the API key
 * and makes sure one persistent event manager exists. That manager then calls EndSession, and
 * StartSession with null, as the app pauses, resumes, quits or destroys the object, and the stored
 * key is used for the restart. Parameterised events copy a C# string dictionary into a new Java
 * HashMap for each call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class FlurryAndroidBinding : IDisposable
{
	/// <summary>
	/// These values exist only on the C# side; setGender turns them into the byte the agent
	/// receives.
	/// </summary>
	public enum Gender { Unknown = -1, Female = 0, Male = 1 }

	/// <summary>
	/// Java class whose static methods every API call below is sent to.
	/// </summary>
	private const string	flurry_agent		= "com.flurry.android.FlurryAgent";
	/// <summary>
	/// Unity's player class; its static currentActivity field gives the Android activity that
	/// sessions are started and ended against.
	/// </summary>
	private const string	MAIN_ACTIVITY       = "com.unity3d.player.UnityPlayer";

	/// <summary>
	/// Set once by StartEventManager and then reused, so lifecycle callbacks are attached only once
	/// per run.
	/// </summary>
	private static FlurryAndroidEventManager	eventManager;

	private static AndroidJavaClass 	_FlurryAgent;
	private static AndroidJavaClass 	_mainActivity;
	private static AndroidJavaObject 	_activityContext;

	/// <summary>
	/// Last key passed to StartSession; a null key on resume falls back to it.
	/// </summary>
	private static string				_apiKey = string.Empty;



	private static void StartEventManager()
	{
		// The first time we start a session we attach our game object to handle app life cycle events
		if( eventManager == null )
		{
			// An existing manager in the scene is reused before a new one is created, so no second
			// object also ends and restarts sessions.
			eventManager = UnityEngine.Object.FindObjectOfType<FlurryAndroidEventManager>();
			if( eventManager == null )
			{
				var go = new GameObject( "Flurry Event Manager" );
				eventManager = go.AddComponent<FlurryAndroidEventManager>();
			}
		}
	}
	
	
	private static AndroidJavaClass FlurryAgent
	{
		get
		{
			// Created on first access and cached for all later calls.
			if (_FlurryAgent == null)
				_FlurryAgent = new AndroidJavaClass(flurry_agent);
			
			return _FlurryAgent;
		}
	}

	private static AndroidJavaClass mainActivity
	{
		get
		{
			if (_mainActivity == null)
				_mainActivity = new AndroidJavaClass(MAIN_ACTIVITY);
			
			return _mainActivity;
		}
	}

	private static AndroidJavaObject activityContext
	{
		get
		{
			if( _activityContext == null )
				_activityContext = mainActivity.GetStatic<AndroidJavaObject>( "currentActivity" );

			return _activityContext;
		}
	}

	private static AndroidJavaObject ConvertAndroidMap( Dictionary<string,string> attributes )
	{
		using( var hashMap = new AndroidJavaObject( "java.util.HashMap" ) )
		{
			// Looks up HashMap.put(Object, Object) once by its JNI signature, so each entry can be
			// added with a raw call.
			var putMethod = AndroidJNIHelper.GetMethodID( hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;" );

			object[] args = new object[2];
			foreach( var kv in attributes )
			{
				// Each key and value is wrapped as a Java string and disposed right after it is
				// put.
				using( var k = new AndroidJavaObject( "java.lang.String", kv.Key ) )
				{
					using( var v = new AndroidJavaObject( "java.lang.String", kv.Value ) )
					{
						args[0] = k;
						args[1] = v;
						AndroidJNI.CallObjectMethod( hashMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray( args ) );
					}
				}
			}

			return hashMap;
		}
	}


	#region Flurry API

	public static void StartSession( string apiKey )
	{
		// A null key while a key is stored means a resume from the event manager, so the method
		// recurses with the stored key, just as on first launch.
		if( apiKey == null && !string.IsNullOrEmpty( _apiKey ) )
		{
			// the app went to the background during a previous session and when it returned we lost everything
			StartSession( _apiKey );
		}
		else
		{
			// The key is stored before the call so that later resumes can reuse it.
			_apiKey = apiKey;
			
			// The activity is fetched fresh here rather than from the cached field, and it is
			// released after the call.
			using( var playerClass = new AndroidJavaClass( MAIN_ACTIVITY ) )
			{
				using( var activity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" ) )
				{
					FlurryAgent.CallStatic( "onStartSession", activity, apiKey );
				}
			}
		}
		
		// Runs on every start, but it creates the manager only the first time.
		StartEventManager();
	}


	public static void EndSession()
	{
		using( var playerClass = new AndroidJavaClass( MAIN_ACTIVITY ) )
		{
			using( var activity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" ) )
			{
				// Ends the session for the current activity; the event manager calls this on
				// pause, quit and destroy.
				FlurryAgent.CallStatic( "onEndSession", activity );
			}
		}
	}


	public static void setVersionName( string versionName )
	{
		FlurryAgent.CallStatic( "setVersionName", versionName );
	}


	public static int getAgentVersion()
	{
		return FlurryAgent.CallStatic<int>( "getAgentVersion" );
	}


	public static void setReportLocation( bool reportLocation )
	{
		FlurryAgent.CallStatic( "setReportLocation", reportLocation );
	}


	public static void setLogEnabled( bool isEnabled )
	{
		FlurryAgent.CallStatic( "setLogEnabled", isEnabled );
	}


	public static void setLogLevel( int logLevel )
	{
		FlurryAgent.CallStatic( "setLogLevel", logLevel );
	}


	// sets the timeout in milliseconds to consider a session to be ended.
	public static void setContinueSessionMillis( long millis )
	{
		FlurryAgent.CallStatic( "setContinueSessionMillis", millis );
	}


	public static void setLogEvents( bool logEvents )
	{
		FlurryAgent.CallStatic( "setLogEvents", logEvents );
	}


	public static void setUseHttps( bool useHttps )
	{
		FlurryAgent.CallStatic( "setUseHttps", useHttps );
	}


	// when enabled will log when a process is forced closed because of a crash.
	public static void setCaptureUncaughtExceptions( bool isEnabled )
	{
		FlurryAgent.CallStatic( "setCaptureUncaughtExceptions", isEnabled );
	}


	public static void logEvent( string eventId )
	{
		FlurryAgent.CallStatic( "logEvent", eventId );
	}


	public static void logEvent( string eventId, Dictionary<string,string> parameters )
	{
		// Builds the map the same way as ConvertAndroidMap, but the map is used only inside this
		// using block.
		using( var hashMap = new AndroidJavaObject( "java.util.HashMap" ) )
		{
			var putMethod = AndroidJNIHelper.GetMethodID( hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;" );
			
			object[] args = new object[2];
			foreach( var kv in parameters )
			{
				using( var k = new AndroidJavaObject( "java.lang.String", kv.Key ) )
				{
					using( var v = new AndroidJavaObject( "java.lang.String", kv.Value ) )
					{
						args[0] = k;
						args[1] = v;
						AndroidJNI.CallObjectMethod( hashMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray( args ) );
					}
				}
			}
			
			FlurryAgent.CallStatic( "logEvent", eventId, hashMap );
		}
	}


	public static void logEvent( string eventId, bool timed )
	{
		FlurryAgent.CallStatic( "logEvent", eventId, timed );
	}


	/// <summary>
	/// The timed flag is passed through to the agent together with the parameter map.
	/// </summary>
	public static void logEvent( string eventId, Dictionary<string,string> parameters, bool timed )
	{
		using( var hashMap = new AndroidJavaObject( "java.util.HashMap" ) )
		{
			var putMethod = AndroidJNIHelper.GetMethodID( hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;" );
			
			object[] args = new object[2];
			foreach( var kv in parameters )
			{
				using( var k = new AndroidJavaObject( "java.lang.String", kv.Key ) )
				{
					using( var v = new AndroidJavaObject( "java.lang.String", kv.Value ) )
					{
						args[0] = k;
						args[1] = v;
						AndroidJNI.CallObjectMethod( hashMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray( args ) );
					}
				}
			}
			
			FlurryAgent.CallStatic( "logEvent", eventId, hashMap, timed );
		}
	}


	public static void endTimedEvent( string eventId )
	{
		FlurryAgent.CallStatic( "endTimedEvent", eventId );
	}


	public static void endTimedEvent( string eventId, Dictionary<string,string> parameters )
	{
		// These parameters are sent together with the end of the timed event of this id.
		using( var hashMap = new AndroidJavaObject( "java.util.HashMap" ) )
		{
			var putMethod = AndroidJNIHelper.GetMethodID( hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;" );
			
			object[] args = new object[2];
			foreach( var kv in parameters )
			{
				using( var k = new AndroidJavaObject( "java.lang.String", kv.Key ) )
				{
					using( var v = new AndroidJavaObject( "java.lang.String", kv.Value ) )
					{
						args[0] = k;
						args[1] = v;
						AndroidJNI.CallObjectMethod( hashMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray( args ) );
					}
				}
			}

			FlurryAgent.CallStatic( "endTimedEvent", eventId, hashMap );
		}
	}


	public static void LogPageView()
	{
		FlurryAgent.CallStatic( "onPageView" );
	}


	// sets the age of the user.
	public static void setAge( int age )
	{
		FlurryAgent.CallStatic( "setAge", age );
	}


	//  sets the gender of the user.
	public static void setGender( Gender gender )
	{
		// Male maps to 1 and Female to 0, while Unknown (-1) and any other value map to 255,
		// because a byte cannot hold -1.
		byte genderByte = (gender == Gender.Male)
				  	? (byte) 1
				  		: (gender == Gender.Female)
							? (byte) 0
								: (byte) 255;
	                	             
		FlurryAgent.CallStatic( "setGender", genderByte );			                	            	
	}


	// sets the user's id
	public static void setUserId( string userId )
	{
		FlurryAgent.CallStatic( "setUserId", userId );
	}
	
	#endregion


	#region IDisposable

	public void Dispose()
	{
		// Releases the cached agent class reference.
		FlurryAgent.Dispose();
	}


	#endregion

}
