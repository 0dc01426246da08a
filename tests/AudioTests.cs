/*
 * Plays the roller scene with the game's SoundManager and MusicManager and checks the sound pool,
 * volume clamping, muting, the checks on 3D and stereo clips, music fading and the Android-only
 * analytics. Each test loads the scene with Start, advances the simulated clock with "wait" lines
 * through Do, then asserts on logged text or on the music manager's source.
 */
using System.Reflection;
using OG;
using OG.Audio;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
	/// <summary>
	/// Reads MusicManager's private static mAudioSource by reflection, passing null to GetValue
	/// because the field is static.
	/// </summary>
	static AudioSource Music() { return (AudioSource)typeof(MusicManager).GetField("mAudioSource", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	[Fact]
	public void SoundsUseThirtyOnePooledSourcesFreedWhenTheirClipEnds()
	{
		new GameObject("Sound Manager", typeof(SoundManager));
		Start("roller");
		Do("wait 0.1");
		SoundManager sound = SoundManager.Instance;
		Assert.Equal("Sound Manager", sound.name);
		// Thirty-one plays fill the pool, so the thirty-second gets null; the 0.6 s wait that
		// follows lets those coin clips end and frees their sources.
		for (int i = 0; i < 31; i++) Assert.NotNull(sound.Play(EAudioEvent.AE_Coin, 1));
		Assert.Null(sound.Play(EAudioEvent.AE_Coin, 1));
		Do("wait 0.6");
		AudioSource loop = sound.PlayLooping(EAudioEvent.AE_Bike, 0.5f);
		Assert.Equal(0.5f * sound.FXVolume, loop.volume);
		Do("wait 3");
		Assert.True(loop.isPlaying);
		sound.StopLoopingSound(loop);
		Do("wait 0.1");
		Assert.False(loop.isPlaying);
		// The setter clamps: 3 reads back as 1.
		sound.FXVolume = 3;
		Assert.Equal(1, sound.FXVolume);
		sound.ToggleMute();
		sound.Play(EAudioEvent.AE_Jump, 1);
		Assert.False(Logged("[sound] AE_Jump"));
		sound.ToggleMute();
		sound.Play(EAudioEvent.AE_Jump, 1);
		Assert.True(Logged("[sound] AE_Jump"));
	}

	[Fact]
	public void ThreeDAndStereoChecksRefuseTheWrongClips()
	{
		Start("roller");
		Do("wait 0.1");
		SoundManager sound = SoundManager.Instance;
		sound.PlaySound3D(EAudioEvent.AE_MenuBack, Vector3.zero);
		Assert.True(Logged("Use PlaySound() to play a UI sound!"));
		Assert.Null(sound.PlayLoopingSound3D(EAudioEvent.AE_Skateboard, Vector3.zero));
		Assert.True(Logged("Audio clip AE_Skateboard is not a 3D sound!"));
		sound.PlaySound(EAudioEvent.AE_Jump);
		Assert.True(Logged("Audio clip AE_Jump is not a stereo sound!"));
		Assert.NotNull(sound.PlayLoopingSound3D(EAudioEvent.AE_Jump, new Vector3(1, 2, 3)));
		Assert.NotNull(sound.PlayLoopingSound(EAudioEvent.AE_MenuSelect));
	}

	[Fact]
	public void MusicPlaysFadesIntoTheNextAndStops()
	{
		Start("roller");
		Do("wait 0.1");
		MusicManager music = MusicManager.Instance;
		Assert.Equal("FrontEnd", Music().clip.name);
		music.PlayMusicWithFadeOut(EMusicId.InGame);
		// A quarter second into the fade, the old clip still plays below half volume; by 0.55 s
		// the next clip has started, so the switch comes between those two times.
		Do("wait 0.25");
		Assert.True(Music().volume < 0.5f);
		Assert.Equal("FrontEnd", Music().clip.name);
		Do("wait 0.3");
		Assert.Equal("InGame", Music().clip.name);
		Assert.True(Music().isPlaying);
		music.StopMusicWithFade();
		Do("wait 0.6");
		Assert.False(Music().isPlaying);
		music.PlayMusic(EMusicId.InGame);
		// A fade and a stop asked for at once must still end silent after 0.6 s.
		music.PlayMusicWithFadeOut(EMusicId.FrontEnd);
		music.StopMusicWithFade();
		Do("wait 0.6");
		Assert.False(Music().isPlaying);
		music.PlayMusic(EMusicId.Max);
		Assert.True(Logged("Invalid Music ID"));
	}

	[Fact]
	public void AnalyticsRunOnAndroidOnly()
	{
		Start("roller", android: true);
		Do("wait 0.5", "click go", "wait 2.1", "click dinga", "wait 0.1");
		Assert.Equal("YOUR_FLURRY_API_KEY", FlurryAndroid.session);
		Assert.True(Logged("[flurry] event Pressed Start"));
		Assert.True(Logged("[flurry] event Character Chosen Dinga=Dinga"));
		Assert.True(Logged("[flurry] event Game Statistics (timed) distance=0 coins=0 controlScheme=Mode B"));
		Engine.Broadcast("OnApplicationPause", true);
		Assert.Null(FlurryAndroid.session);
		Engine.Broadcast("OnApplicationPause", false);
		Engine.Broadcast("OnApplicationQuit", null);
		Assert.Null(FlurryAndroid.session);
		Assert.True(Logged("No more Flurry, please."));

		// Restart keeps the save but starts on LinuxPlayer, since Start's android flag defaults to
		// false, so no Flurry event may be logged.
		Restart("roller");
		Do("wait 0.5", "click go");
		Assert.False(Logged("[flurry]"));
	}
}
