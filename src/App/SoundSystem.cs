/*
 * Plays sound effects from clips loaded by the asset manager, looked up by name, plus a looping
 * low-time warning. Init must run before any play call. It adds two audio sources to the context
 * view: one for overlapping one-shot effects and one set to loop for the warning. Every play is
 * skipped while sound is off in settings or when the clip name is not in the dictionary.
 */
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App
{
	public class SoundSystem
	{
		private const float MAX_COLLISION_IMPULSE = 5f;

		[Inject]
		public BilliardsAssetManager AssetManager { get; set; }

		[Inject]
		public SettingsModel SettingsModel { get; set; }

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		private AudioSource effectsSource;
		private AudioSource lowTimeSource;

		public void Init()
		{
			effectsSource = contextView.AddComponent<AudioSource>();
			lowTimeSource = contextView.AddComponent<AudioSource>();
			lowTimeSource.loop = true;
		}

		public void PlaySound(string name, float volume = 1f, float pitch = 0f, float pan = 0f)
		{
			AudioClip clip;
			if (!SettingsModel.SoundEnabled.Value || !AssetManager.AudioClipsDictionary.TryGetValue(name, out clip))
			{
				return;
			}
			// Pitch arrives as an offset, so the default 0 plays at normal pitch 1; pitch and pan
			// are set on the shared effects source on each call.
			effectsSource.pitch = 1f + pitch;
			effectsSource.panStereo = pan;
			effectsSource.PlayOneShot(clip, volume);
		}

		public void PlayHitBallSound(BallModel ball)
		{
			PlaySound("ball_hit", ImpulseVolume(ball), 0f, BallPan(ball));
		}

		public void PlayHitBandSound(BallModel ball)
		{
			PlaySound("band_hit", ImpulseVolume(ball), 0f, BallPan(ball));
		}

		public void PlayBallSunkSound(BallModel ball)
		{
			PlaySound("ball_sunk", 1f, 0f, BallPan(ball));
		}

		public void PlayStrikeCueSound(BallModel ball, float force)
		{
			PlaySound("cue_strike", Mathf.Clamp01(force), 0f, BallPan(ball));
		}

		public void PlayLowTimeSound()
		{
			AudioClip clip;
			if (!SettingsModel.SoundEnabled.Value || lowTimeSource.isPlaying || !AssetManager.AudioClipsDictionary.TryGetValue("low_time", out clip))
			{
				return;
			}
			lowTimeSource.clip = clip;
			lowTimeSource.Play();
		}

		public void StopLowTimeSound()
		{
			lowTimeSource.Stop();
		}

		private static float ImpulseVolume(BallModel ball)
		{
			// Example: impulse 2.5 gives 2.5 / 5 = 0.5 volume, and impulse 8 is clamped to 1.
			return Mathf.Clamp01((float)ball.CollisionImpulse / MAX_COLLISION_IMPULSE);
		}

		private static float BallPan(BallModel ball)
		{
			// The ball's X is used directly as pan, so any X outside -1..1 pans fully to one side.
			return Mathf.Clamp((float)ball.X, -1f, 1f);
		}
	}
}
