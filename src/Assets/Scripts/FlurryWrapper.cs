using System.Collections.Generic;
using UnityEngine;

public static class FlurryWrapper {
	/**
	* <p>
	* Creates a new Flurry client session (if one doesn't exist) with the given Flurry API Key.
	* </p>
	* <p>
	* Sessions are only started on Android. Events should be sent using the following pattern:
	* <ol>
	* <li><code>StartSession(YOUR_API_KEY)</code></li>
	* <li><code>LogEvent(EVENT_NAME)</code></li>
	* <li><code>LogEvent(EVENT_NAME)</code></li>
	* <li>[...]</li>
	* <li><code>EndSessionAndroid()</code></li>
	* </ol>
	* </p>
	* @param apiKey The API Key for your project
	*/
	public static void StartSession( string apiKey, bool initializeAds, bool initializeAppCloudModule, bool enableTestAds ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.onStartSession( apiKey, initializeAds, initializeAppCloudModule, enableTestAds );
		}
	}
	/**
	* Ends the Flurry session. (ANDROID ONLY)
	*/
	public static void EndSessionAndroid(){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.onEndSession();
		}
	}
	
	/**
	 * Specifies amount of time in milliseconds to continue original session
	 * after onPause.
	 * 
	 * @param milliseconds  Maximum time in which a session continues. 
	 */
	public static void SetContinueSessionMillisAndroid( long milliseconds ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.setContinueSessionMillis( milliseconds );
		}
	}
	
	/**
	* Logs a standard event with a given name.
	* @param eventName The name of the event to report in the Flurry portal
	*/
	public static void LogEvent( string eventName ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.logEvent( eventName );
		}
	}
	/**
	* Logs an event with a given name, optionally timed. To stop logging a timed event, call
    * EndTimedEvent.
	* @param eventName The name of the event to report in the Flurry portal
    */
	public static void LogEvent( string eventName, bool isTimed ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.logEvent( eventName, isTimed );
		}
	}
	/**
	* Logs a standard event with a given name and extra parameters
	* @param eventName The name of the event to report in the Flurry portal
	* @param parameters A key/value dictionary defining name/value pairs.
	*/
	public static void LogEvent( string eventName, Dictionary<string, string> parameters ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.logEvent( eventName, parameters, false );
		}
	}
	/**
	* Logs an event with a given name and extra parameters, optionally timed. For timed events, you must stop logging the event by calling
    * EndTimedEvent.
	* 
	* @param eventName The name of the event to report in the Flurry portal
	* @param parameters A key/value dictionary defining name/value pairs.
    */
	public static void LogEvent( string eventName, Dictionary<string, string> parameters, bool isTimed ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.logEvent( eventName, parameters, isTimed );
		}
	}
	/**
	* Ends a timed event with a given name. Match the name
	* to an event that was previously logged w/ LogEvent and isTimed=true.
	* 
	* @param eventName The name of the event to stop reporting in the Flurry portal.
	*/
	public static void EndTimedEvent( string eventName ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.endTimedEvent( eventName );
		}
	}
	/**
	* Log a page view on this session. 
    * <p>
    * A page view happens whenever the user sees a new "page".  The definition
    * of "page" depends on the mobile application.
    * <p>
    * For example, a phone game might consider reaching each new stage a new
    * "page".  A retail application might consider each item view a new "page".
    */
	public static void OnPageView(){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.onPageView();
		}
	}
	/**
	 * Set the userId for this session.
	 * 
	 * @param userId string of your choosing.
	 */
	public static void SetUserID( string userId ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.setUserID( userId );
		}
	}
	/**
	 * Set the age of the user.
	 */
	public static void SetAge( int age ){
		if( Application.platform == RuntimePlatform.Android ){
			FlurryAndroid.setAge( age );
		}
	}
}
