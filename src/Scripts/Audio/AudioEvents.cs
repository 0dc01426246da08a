/*
 * Maps each sound-effect event to an AudioClip assigned in the Inspector, for SoundManager to look
 * up. Awake copies the clip fields into a static dictionary, and GetAudioClip reads from it.
 * IsUISound treats the events from AE_MenuSelect through AE_MenuBack as UI sounds by their order
 * in the enum, so any value declared between those two counts as a UI sound too.
 */
using UnityEngine;
using OG;
using System.Collections.Generic;

namespace OG
{
    public class AudioEvents : MonoBehaviour
    {
        //--------------------------------------------------------------//
        // 
        // Member Variables
        //
        //--------------------------------------------------------------//

        //--------------------------------------------------------------//
        // Private Static
        //--------------------------------------------------------------//
        private static Dictionary<EAudioEvent, AudioClip> mAudioClipLUT;

        //--------------------------------------------------------------//
        // Public
        //--------------------------------------------------------------//
        public AudioClip AE_MenuSelect;
        /// <summary>
        /// Each public clip field pairs with the EAudioEvent of the same name in Awake; a new event
        /// needs both a field here and an Add line there.
        /// </summary>
        public AudioClip AE_MenuCancel;
        public AudioClip AE_MenuBack;
        public AudioClip AE_Coin;
        public AudioClip AE_BigCoin;
        public AudioClip AE_Crashed;
        public AudioClip AE_Bollard;
        public AudioClip AE_Jump;
        public AudioClip AE_ChangeArea;
        public AudioClip AE_Special;
        public AudioClip AE_Bike;
        public AudioClip AE_Skateboard;
        public AudioClip AE_CashUp;
        public AudioClip AE_CashEnd;

        //--------------------------------------------------------------//
        // 
        // Private Functions
        //
        //--------------------------------------------------------------//
        private void Awake()
        {
            // The dictionary is static but rebuilt by each instance's Awake, so every lookup sees
            // the clips of the last AudioEvents to wake, and GetAudioClip throws a null reference
            // if called before any Awake has run.
            mAudioClipLUT = new Dictionary<EAudioEvent, AudioClip>();
            mAudioClipLUT.Add( EAudioEvent.AE_MenuSelect, AE_MenuSelect );
            mAudioClipLUT.Add( EAudioEvent.AE_MenuCancel, AE_MenuCancel );
            mAudioClipLUT.Add( EAudioEvent.AE_MenuBack, AE_MenuBack );
            mAudioClipLUT.Add( EAudioEvent.AE_Coin, AE_Coin );
            mAudioClipLUT.Add( EAudioEvent.AE_BigCoin, AE_BigCoin );
            mAudioClipLUT.Add( EAudioEvent.AE_Crashed, AE_Crashed );
            mAudioClipLUT.Add( EAudioEvent.AE_Bollard, AE_Bollard );
            mAudioClipLUT.Add( EAudioEvent.AE_Jump, AE_Jump );
            mAudioClipLUT.Add( EAudioEvent.AE_ChangeArea, AE_ChangeArea );
            mAudioClipLUT.Add( EAudioEvent.AE_Special, AE_Special );
            mAudioClipLUT.Add( EAudioEvent.AE_Bike, AE_Bike );
            mAudioClipLUT.Add( EAudioEvent.AE_Skateboard, AE_Skateboard );
            mAudioClipLUT.Add( EAudioEvent.AE_CashUp, AE_CashUp );
            mAudioClipLUT.Add( EAudioEvent.AE_CashEnd, AE_CashEnd );
        }

        //--------------------------------------------------------------//
        // 
        // Public Functions
        //
        //--------------------------------------------------------------//

        public bool GetAudioClip( EAudioEvent eAudioEvent, out AudioClip audioClip )
        {
            // A field left empty in the Inspector is still added with a null value, so this can
            // return true with a null clip; it returns false only for events never added.
            audioClip = null;
            return mAudioClipLUT.TryGetValue( eAudioEvent, out audioClip );
        }

        //Category 1: UI Sounds - use PlaySound
        //Category 2: in-game sounds - use PlaySound3D
        //Category 3: background sounds - use PlayLoopingSound3d
        public bool IsUISound( EAudioEvent eAudioEvent ) { return ( eAudioEvent >= EAudioEvent.AE_MenuSelect && eAudioEvent <= EAudioEvent.AE_MenuBack ); } 
    }
}
