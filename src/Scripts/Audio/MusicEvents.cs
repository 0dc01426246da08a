/*
 * Maps music ids to the FrontEnd and InGame clips set in the Inspector, so MusicManager can fetch
 * a track by id; Awake fills a static dictionary and GetAudioClip reads it.
 */
using UnityEngine;
using OG;
using System.Collections.Generic;

namespace OG.Audio
{
    public class MusicEvents : MonoBehaviour
    {
        //--------------------------------------------------------------//
        // 
        // Member Variables
        //
        //--------------------------------------------------------------//

        //--------------------------------------------------------------//
        // Private Static
        //--------------------------------------------------------------//
        private static Dictionary<EMusicId, AudioClip> mAudioClipLUT;

        //--------------------------------------------------------------//
        // Public
        //--------------------------------------------------------------//
        public AudioClip FrontEnd;
        public AudioClip InGame;

        //--------------------------------------------------------------//
        // 
        // Private Functions
        //
        //--------------------------------------------------------------//
        private void Awake()
        {
            // Rebuilt on every Awake, so the last instance to wake decides the clips; MusicManager
            // creates this object from a prefab in its Init.
            mAudioClipLUT = new Dictionary<EMusicId, AudioClip>();
            mAudioClipLUT.Add( EMusicId.FrontEnd, FrontEnd );
            mAudioClipLUT.Add( EMusicId.InGame, InGame );
        }

        //--------------------------------------------------------------//
        // 
        // Public Functions
        //
        //--------------------------------------------------------------//
        public bool GetAudioClip( EMusicId eMusicId, out AudioClip audioClip )
        {
            // Returns false for any id other than FrontEnd or InGame; an unassigned clip still
            // gives true with null.
            audioClip = null;
            return mAudioClipLUT.TryGetValue( eMusicId, out audioClip );
        }
    }
}
