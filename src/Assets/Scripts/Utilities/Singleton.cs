/*
 * Keeps one shared instance per subclass T. The Instance getter finds a T in the scene or, failing
 * that, creates a GameObject carrying T, and marks it to survive scene loads; Awake adopts the
 * first T it sees and destroys the GameObject of any later one. Subclasses do their setup in Init,
 * which is called when an instance is adopted.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T sInstance;
	
	public static T Instance {
	   	get
	   	{
			if ( sInstance == null )
			{
                sInstance = FindObjectOfType( typeof( T ) ) as T;
                if( sInstance == null )
                {
                    Debug.LogWarning( "No instance of " + typeof( T ).ToString() + ", a temporary one is created." );

                    // Creating the GameObject with typeof(T) adds the component and runs its Awake
                    // at once, which adopts it and calls Init, so this branch does not call Init
                    // again.
                    sInstance = new GameObject( "_" + typeof( T ).ToString(), typeof( T ) ).GetComponent<T>();
                    if( sInstance == null )
	               		Debug.LogError( "Problem during the creation of " + typeof( T ).ToString() );
                }
                else
		            sInstance.Init();
                DontDestroyOnLoad( sInstance );
			}
			return sInstance;
		}
	}
	
	void Awake()
	{
        Debug.Log( string.Empty + typeof( T ).ToString() + "Awake!" );

        if( sInstance == null )
        {
            sInstance = FindObjectOfType( typeof( T ) ) as T;

            if( sInstance == null || sInstance == this )
            {
                Debug.Log( "Creating " + typeof( T ).ToString() );
                sInstance = this as T;
                sInstance.Init();   
            }
            else if( sInstance != this )
            {
                Debug.Log( "Destroy Duplicate!" );
                Destroy( gameObject );
            }
        }
        else
        {
            Debug.Log( "NotNull!" );
            if( sInstance != this )
            {
                Debug.Log( "Destroy Duplicate!" );
                Destroy( gameObject );
            }
        }
    }
	
	public abstract void Init();
	
	public abstract void Reset();
	
	void OnApplicationQuit()
	{
        Debug.Log( "Quit!" );
		// release reference on exit
		sInstance = null;
	}
}
