/*
 * Plays sound effects through a fixed pool of AudioSources built from a prefab in Init, and holds
 * the FX and music volume levels that MusicManager reads. Each play call looks up the clip through
 * AudioEvents, claims the first free pool slot, sets clip, volume and looping, and returns the
 * source as a handle. Update puts slots back in the pool once their source has stopped, resetting
 * its settings. PlaySound rejects mono clips, the 3D path rejects stereo clips and UI events, and
 * volumes start from PlayerPrefs.
 */
using UnityEngine;
using OG;

public class SoundManager : Singleton<SoundManager>
{
    public enum EAudioClip
    {
        AC_MenuSelect = 0,

        AC_FreeRadicalDeath,
        AC_AntiOxidantSmartBombActivate,
        AC_DNARepairSmartBombActivate,
        AC_FreeRadicalAttached,
        AC_EnzymeMove,
        AC_FreeRadicalDetached,

        AC_LevelComplete,
        AC_LevelFailed,
        Max
    }

    //--------------------------------------------------------------//
    // 
    // Consts
    //
    //--------------------------------------------------------------//
    private const float MAX_VOLUME_FX = 1.0f;
    private const float MAX_VOLUME_MUSIC = 1.0f;

    //--------------------------------------------------------------//
    // 
    // Member Variables
    //
    //--------------------------------------------------------------//

    //--------------------------------------------------------------//
    // Private
    //--------------------------------------------------------------//
    private AudioEvents mAudioEvents;

    //--------------------------------------------------------------//
    // Private Static
    //--------------------------------------------------------------//
    public int m_nSources = 31;
    /// <summary>
    /// Parallel arrays indexed by pool slot: the GameObject, its AudioSource, and whether the slot
    /// may be handed out.
    /// </summary>
    private static GameObject[] mAudioSourceGOList;
    private static AudioSource[] mAudioSourceList;
    private static bool[] mIsAudioSourceFreeFlags;

    private AudioListener mAudioListener;

    /// <summary>
    /// Loaded from PlayerPrefs in Init and assigned directly there, so stored values skip the 0..1
    /// clamp the properties apply.
    /// </summary>
    private float m_fCurrentVolumeFX;
    private float m_fCurrentVolumeMusic;

    //--------------------------------------------------------------//
    // 
    // Public Properties
    //
    //--------------------------------------------------------------//
    public float MusicVolume
    {
        get { return m_fCurrentVolumeMusic; }
        set { m_fCurrentVolumeMusic = Mathf.Clamp( value, 0.0f, MAX_VOLUME_MUSIC ); }
    }

    public float FXVolume
    {
        get { return m_fCurrentVolumeFX; }
        set { m_fCurrentVolumeFX = Mathf.Clamp( value, 0.0f, MAX_VOLUME_FX ); }
    }


    //--------------------------------------------------------------//
    // 
    // Singleton Functions
    //
    //--------------------------------------------------------------//
    public override void Init()
    {
        // Expects an _AudioEvents prefab at this Resources path with an AudioEvents component;
        // every play call uses mAudioEvents without a check.
        GameObject audioEvents = Instantiate( Resources.Load( @"Prefabs/Audio/_AudioEvents" ) ) as GameObject;
        audioEvents.name = "_AudioEvents";
        audioEvents.transform.parent = gameObject.transform;
        mAudioEvents = audioEvents.GetComponent<AudioEvents>();

        m_fCurrentVolumeFX = PlayerPrefs.GetFloat( "FXVolume", MAX_VOLUME_FX );
        m_fCurrentVolumeMusic = PlayerPrefs.GetFloat( "MusicVolume", MAX_VOLUME_MUSIC );

        InitAudioSources();
        DontDestroyOnLoad( transform.gameObject );
    }

    // Use this for initialization
    void Start()
    {
        // Reading MusicManager.Instance creates the music manager if the scene has none; Unity's
        // bool conversion reports false only if that failed.
        if( !MusicManager.Instance )
        {
            Debug.LogError( "Unable to initialise MusicManager!" );
        }
    }

    public override void Reset()
    {
    }

    //--------------------------------------------------------------//
    // 
    // Public Functions
    //
    //--------------------------------------------------------------//
    public void ToggleMute()
    {
        // AudioListener.pause is a global flag, so muting pauses music and pooled effects alike,
        // and the toggle reads the current flag rather than keeping its own.
        Mute( !AudioListener.pause );
    }

    public void Mute( bool bMute )
    {
        AudioListener.pause = bMute;
    }

    //--------------------------------------------------------------//
    // 
    // Private Functions
    //
    //--------------------------------------------------------------//

    // Update is called once per frame
    void Update()
    {
        // Each frame, a busy slot whose source has stopped, whether it finished or never started,
        // goes back to the pool with its settings reset.
        for( int i = 0; i < m_nSources; ++i )
        {
            if( !mIsAudioSourceFreeFlags[i] )
            {
                if( !mAudioSourceList[i].isPlaying )
                {
                    // No longer being played so mark it as free.
                    mIsAudioSourceFreeFlags[i] = true;
                    ResetAudioSource( mAudioSourceList[i] );
                }
            }
        }
    }

    private void ResetAudioSource( AudioSource audioSource )
    {
        // Restores the defaults a caller may have changed, so the next user of the slot starts
        // from pitch 1, no looping, no spread, full volume and the origin.
        audioSource.pitch = 1.0f;
        audioSource.loop = false;
        audioSource.spread = 0.0f;
        audioSource.volume = 1.0f;
        audioSource.transform.position = Vector3.zero;
    }

    // Create a number of audio sources.
    private void InitAudioSources()
    {
        GameObject newGameObject = new GameObject( "AudioSources" );
        newGameObject.transform.parent = gameObject.transform;

        // Update and GetFreeAudioSource loop up to m_nSources, so it must stay equal to the array
        // length fixed here; change it only before Init.
        mAudioSourceGOList = new GameObject[m_nSources];
        mAudioSourceList = new AudioSource[m_nSources];
        mIsAudioSourceFreeFlags = new bool[m_nSources];

        for( int i = 0; i < m_nSources; ++i )
        {
            mAudioSourceGOList[i] = Instantiate( Resources.Load( @"Prefabs/Audio/3DAudioSource" ) ) as GameObject;
            // Slot names are one-based with two digits: slot 0 becomes AudioSource01 and, with the
            // default 31 sources, the last is AudioSource31.
            mAudioSourceGOList[i].name = "AudioSource" + ( i + 1 ).ToString( "00" );
            mAudioSourceGOList[i].transform.parent = newGameObject.transform;
            DontDestroyOnLoad( mAudioSourceGOList[i] );

            mAudioSourceList[i] = mAudioSourceGOList[i].GetComponent<AudioSource>();
            mIsAudioSourceFreeFlags[i] = true;
        }
    }

    // Non-3D Sound
    public AudioSource Play( EAudioEvent eAudioEvent, float fVolume = 1.0f )
    {
        AudioSource audioSource;
        // The slot is claimed before the clip lookup; if the lookup then fails the source never
        // plays and Update frees the slot on the next frame.
        if( !GetFreeAudioSource( out audioSource ) )
        {
            return null;
        }

        AudioClip audioClip;
        if( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
        {
            return null;
        }

        // Effect volume is the caller's level times the FX setting: 0.5 at an FX volume of 0.8
        // plays at 0.4. Unlike PlaySound, no channel check is made here.
        audioSource.audio.volume = fVolume * m_fCurrentVolumeFX;
        audioSource.clip = audioClip;
        audioSource.Play();
        return audioSource;
    }

    public AudioSource PlayLooping( EAudioEvent eAudioEvent, float fVolume = 1.0f )
    {
        AudioSource audioSource;
        if( !GetFreeAudioSource( out audioSource ) )
        {
            return null;
        }

        AudioClip audioClip;
        if( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
        {
            return null;
        }

        audioSource.audio.volume = fVolume * m_fCurrentVolumeFX;
        audioSource.clip = audioClip;
        audioSource.loop = true;
        audioSource.Play();
        return audioSource;
    }

    /// <summary>
    /// Returns the AudioSource typed as object, or null on failure; cast it to AudioSource to pass
    /// it to StopLoopingSound.
    /// </summary>
    public object PlayLoopingSound3D( EAudioEvent eAudioEvent, Vector3 fv3Position, float fVolume = 1.0f )
    {
        return PlaySound3D( eAudioEvent, fv3Position, true, fVolume );
    }

    public void PlaySound3D( EAudioEvent eAudioEvent, Vector3 fv3Position, float fVolume = 1.0f )
    {
        PlaySound3D( eAudioEvent, fv3Position, false, fVolume );
    }

    private object PlaySound3D( EAudioEvent eAudioEvent, Vector3 fv3Position, bool bIsLooping, float fVolume = 1.0f )
    {
        // UI events, as IsUISound defines them, are refused here before any lookup or slot claim.
        if( mAudioEvents.IsUISound( eAudioEvent ) )
        {
            Debug.LogError( "Use PlaySound() to play a UI sound!" );
            return null;
        }

        AudioSource audioSource;
        AudioClip audioClip;

        if( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
        {
            Debug.Log( "Audio clip not found for " + eAudioEvent );
            return null;
        }                    
    
        // Stereo clip -> cannot be 3D
        if( audioClip.channels > 1 )
        {
            Debug.Log( "Audio clip " + eAudioEvent + " is not a 3D sound!" );
            return null;
        }
        
        // The slot is claimed only after both checks pass, so a rejected sound never ties up a
        // source.
        if( !GetFreeAudioSource( out audioSource ) )
        {
            return null;
        }

        audioSource.clip = audioClip;
        // The position set here stays on the pooled source until ResetAudioSource moves it back to
        // the origin.
        audioSource.transform.position = fv3Position;
        audioSource.loop = bIsLooping;
        audioSource.audio.volume = fVolume * m_fCurrentVolumeFX;
        audioSource.Play();

        return audioSource;
    }

    public object PlayLoopingSound( EAudioEvent eAudioEvent, float fVolume = 1.0f )
    {
        return PlaySound( eAudioEvent, true, fVolume );
    }

    public void PlaySound( EAudioEvent eAudioEvent, float fVolume = 1.0f )
    {
        PlaySound( eAudioEvent, false, fVolume );
    }

    protected AudioSource PlaySound( EAudioEvent eAudioEvent, bool bIsLooping, float fVolume )
    {
        AudioSource audioSource;
        AudioClip audioClip;
        if( !mAudioEvents.GetAudioClip( eAudioEvent, out audioClip ) )
        {
            Debug.Log( "Audio clip not found for " + eAudioEvent );
            return null;
        }        

        // Mono clip -> cannot be played in stereo
        if( audioClip.channels == 1 )
        {
            Debug.Log( "Audio clip " + eAudioEvent + " is not a stereo sound!" );
            return null;
        }

        if( !GetFreeAudioSource( out audioSource ) )
        {
            return null;
        }
        
        audioSource.clip = audioClip;
        audioSource.loop = bIsLooping;
        audioSource.volume = m_fCurrentVolumeFX * fVolume;
        audioSource.Play();
        
        return audioSource;
    }

    public void StopLoopingSound( AudioSource handle )
    {
        if( handle != null )
        {
            // Rather than stopping, the source is silenced and its loop cleared, so it plays out
            // its current pass muted, then stops and Update returns it to the pool.
            handle.volume = 0.0f;
            handle.loop = false;
        }
    }

    // Get the first available audio source that is free
    private bool GetFreeAudioSource( out AudioSource audioSource_OUT )
    {
        int index = -1;
        audioSource_OUT = null;

        // Linear scan for the first free slot; when all are busy it returns false and the caller
        // drops the sound, returning null.
        for( int i = 0; i < m_nSources; ++i )
        {
            if( mIsAudioSourceFreeFlags[i] )
            {
                index = i;
                break;
            }
        }

        if( index == -1 )
        {
            return false;
        }

        audioSource_OUT = mAudioSourceList[index];
        // Marked busy right away so a second request in the same frame gets a different slot.
        mIsAudioSourceFreeFlags[index] = false;

        return true;
    }
}
