/*
 * Plays background music on one looping AudioSource kept across scene loads, with a small fade
 * state machine. PlayMusic switches track at once; StopMusicWithFade and PlayMusicWithFadeOut set
 * a fade state and start a timer, and Update scales the volume down with the timer, then stops or
 * starts the queued track. The volume is rebuilt every frame from SoundManager's music volume, the
 * current track's level and the fade scale, so a change to MusicVolume applies at once.
 */
using UnityEngine;
using OG;
using OG.Audio;

public class MusicManager : Singleton<MusicManager>
{
    private enum EMusicState
    {
        Idle, Playing, FadeToPlay, FadeOut, 
        Max
    }

    //--------------------------------------------------------------//
    // 
    // Member Variables
    //
    //--------------------------------------------------------------//

    //--------------------------------------------------------------//
    // Private
    //--------------------------------------------------------------//
    private float m_fFadeOutDelayFactor = 0.5f;
    private EMusicId m_eCurrentMusicId;
    /// <summary>
    /// Track queued to start when a FadeToPlay fade ends; None means nothing is queued.
    /// </summary>
    private EMusicId m_eCachedMusicId;
    /// <summary>
    /// Counts down from m_fFadeOutDelayFactor (0.5 s) to zero while a fade runs.
    /// </summary>
    private float m_fFadeOutTimer;
    private MusicEvents mMusicEvents;
    private EMusicState m_eState;
    /// <summary>
    /// Per-track level set by PlayMusic, kept so Update can reapply it whenever the global music
    /// volume changes.
    /// </summary>
    private float m_fTrackVolume = 1.0f;

    //--------------------------------------------------------------//
    // Private Static
    //--------------------------------------------------------------//
    private static GameObject mAudioSourceGO;
    private static AudioSource mAudioSource;

    //--------------------------------------------------------------//
    // 
    // Public Properties
    //
    //--------------------------------------------------------------//
    public float MusicVolume
    {
        // Forwards to SoundManager, whose setter clamps to 0..1; reading it touches
        // SoundManager.Instance, creating that manager if none exists.
        get { return SoundManager.Instance.MusicVolume; }
        set { SoundManager.Instance.MusicVolume = value; }
    }

    //--------------------------------------------------------------//
    // 
    // Singleton Functions
    //
    //--------------------------------------------------------------//
    public override void Init()
    {
        DontDestroyOnLoad(gameObject);

        InitMusicEvents();
        InitAudioSource();

        m_eCurrentMusicId = EMusicId.None;
    }

    //--------------------------------------------------------------//
    // 
    // Private Functions
    //
    //--------------------------------------------------------------//

    private void InitMusicEvents()
    {
        // Expects a prefab at this Resources path carrying a MusicEvents component; PlayMusic uses
        // mMusicEvents without a null check.
        GameObject newObject = Instantiate( Resources.Load( @"Prefabs/Audio/_MusicEvents" ) ) as GameObject;
        newObject.name = "_MusicEvents";
        newObject.transform.parent = gameObject.transform;

        mMusicEvents = newObject.GetComponent<MusicEvents>();
    }

    private void InitAudioSource()
    {
        mAudioSourceGO = new GameObject();
        DontDestroyOnLoad( mAudioSourceGO );
        mAudioSource = mAudioSourceGO.AddComponent<AudioSource>();
        mAudioSource.audio.loop = true;
    }

    // Use this for initialization
    void Start()
    {
    }

    public override void Reset()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float scale = 1.0f;
        if( m_eState == EMusicState.FadeOut || m_eState == EMusicState.FadeToPlay )
        {
            m_fFadeOutTimer -= Time.deltaTime;
            if( m_fFadeOutTimer <= 0.0f )
            {
                m_fFadeOutTimer = 0.0f;
                // When the timer runs out, FadeToPlay hands over to the queued track and FadeOut
                // stops; the id is copied and cleared before PlayMusic so nothing stays queued.
                if( m_eState == EMusicState.FadeToPlay )
                {
                    EMusicId playThisMusic = m_eCachedMusicId;
                    m_eCachedMusicId = EMusicId.None;

                    PlayMusic( playThisMusic );
                }
                else
                {
                    StopMusic();
                }

                mAudioSource.volume = SoundManager.Instance.MusicVolume * m_fTrackVolume;
                return;
            }

            // Worked example: the timer starts at 0.5; after 0.2 s it is 0.3, the scale is 0.3 /
            // 0.5 = 0.6, and with music volume 1.0 and track level 0.4 the source plays at 0.24.
            scale = m_fFadeOutTimer / m_fFadeOutDelayFactor;
        }

        // Adjust volume based on user settings
        mAudioSource.volume = SoundManager.Instance.MusicVolume * m_fTrackVolume * scale;
    }

    public void PlayMusic( EMusicId eMusicId )
    {
        Debug.Log( "MusicManager.Play()" );
        AudioClip audioClip = null;

        // A request for the track already playing is ignored, so the clip does not restart; a call
        // during a fade goes through, switches at once and sets Playing, which cancels the fade.
        if( m_eState == EMusicState.Playing && m_eCurrentMusicId == eMusicId )
        {
            return;
        }

        if( eMusicId >= EMusicId.Max )
        {
            Debug.Log( "Invalid Music ID" );
            return;
        }

        if( !mMusicEvents.GetAudioClip( eMusicId, out audioClip ) )
        {
            Debug.Log( "Invalid Music ID " + eMusicId );
            return;
        }

        m_eState = EMusicState.Playing;
        m_eCurrentMusicId = eMusicId;

        if( mAudioSource.audio.isPlaying )
        {
            mAudioSource.audio.Stop();
        }

        mAudioSource.audio.clip = audioClip;

        // Set volume on start
        float volume;
        // FrontEnd music gets a track level of 0.7 and every other id 0.4; with music volume 0.5
        // the front-end track plays at 0.35.
        if( eMusicId == EMusicId.FrontEnd )
        {
            volume = 0.7f;
        }
        else
        {
            volume = 0.4f;
        }

        mAudioSource.rolloffMode = AudioRolloffMode.Linear;
        mAudioSource.volume = volume * MusicVolume;
        m_fTrackVolume = volume;

        mAudioSource.audio.pitch = 1.0f;
        mAudioSource.audio.Play();
    }

    public void StopMusicWithFade()
    {
        switch( m_eState )
        {
            case EMusicState.Idle:
                // Do nothing
                break;
            // From Playing, a full fade starts: the timer is set to 0.5 s and Update stops the
            // music when it reaches zero.
            case EMusicState.Playing:
                m_eState = EMusicState.FadeOut;
                m_fFadeOutTimer = m_fFadeOutDelayFactor;
                break;
            // From FadeToPlay, the queued track is dropped but the timer keeps running, so the
            // fade-out continues from its current level.
            case EMusicState.FadeToPlay:
                m_eCachedMusicId = EMusicId.None;
                m_eState = EMusicState.FadeOut;
                break;
            case EMusicState.FadeOut:
                // Do nothing
                break;
            default:
                Debug.LogError( "Unexpected music state " + m_eState );
                return;
        }
    }

    public void StopMusic()
    {
        // Stops at once from any state but Idle; a pending fade or queued track is discarded so
        // Update does not act on it later.
        if( m_eState == EMusicState.Idle )
        {
            return;
        }

        if( m_eState == EMusicState.FadeOut || m_eState == EMusicState.FadeToPlay )
        {
            m_eCachedMusicId = EMusicId.None;
            m_fFadeOutTimer = 0.0f;
        }

        m_eCurrentMusicId = EMusicId.None;
        m_eState = EMusicState.Idle;
        mAudioSource.audio.Stop();
    }

    public void SlowDownTime()
    {
        // Pitch 0.5 plays the music at half speed; SpeedUpTime and every PlayMusic call set it
        // back to 1.0.
        mAudioSource.audio.pitch = 0.5f;
    }

    public void SpeedUpTime()
    {
        mAudioSource.audio.pitch = 1.0f;
    }

    public void PlayMusicWithFadeOut( EMusicId eMusicId )
    {
        Debug.Log( "MusicManager.PlayMusicWithFadeOut()" );

        if( eMusicId >= EMusicId.Max )
        {
            Debug.Log( "Invalid Music ID" );
            return;
        }

        if( m_eCurrentMusicId == EMusicId.None )
        {
            PlayMusic( eMusicId );
            return;
        }

        if( m_eState == EMusicState.Playing && m_eCurrentMusicId == eMusicId )
        {
            return;
        }

        if( m_eState == EMusicState.FadeToPlay )
        {
            if( m_eCurrentMusicId == eMusicId )
            {
                PlayMusic( eMusicId );
            }
            else if( m_eCachedMusicId == eMusicId )
            {
                m_eCachedMusicId = EMusicId.None;
            }
            else
            {
                m_eCachedMusicId = eMusicId;
            }

            return;
        }

        // During a FadeOut the running timer is kept and only the target changes, so the new track
        // starts when the current fade ends.
        if( m_eState == EMusicState.FadeOut )
        {
            m_eCachedMusicId = eMusicId;
            m_eState = EMusicState.FadeToPlay;
        }
        else
        {
            // When another track is playing, a full 0.5 s fade-out starts before the queued track
            // plays.
            m_eState = EMusicState.FadeToPlay;
            m_eCachedMusicId = eMusicId;
            m_fFadeOutTimer = m_fFadeOutDelayFactor;
        }
    }
}
