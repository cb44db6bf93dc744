/*
 * Plays clips as one-shots through this object's audio source, with a single on/off flag that
 * gates every play call and that other code sets and reads back.
 */
using UnityEngine;
using System;

public class ASound : MonoBehaviour {

	// sounds
	public AudioClip Flap;
	
	public AudioClip[] ColumnsPass;
	public AudioClip ColumnsPass10th;
	public AudioClip CrownConsumed;

	public AudioClip ObstacleHit;
	public AudioClip GroundHit;
	public AudioClip ButtonClick;
	public AudioClip HiScore;
	
	public AudioClip LifeformDevoured;
	
	public AudioClip DeathTune;
	public AudioClip IntroTune;	
	
	public AudioClip StartupBonusClaimed;
	public AudioClip StartupBonusLocked;
	
	
	private bool SoundEnabled = true;

	
	
	public void play(AudioClip clip)
	{
		if(SoundEnabled) audio.PlayOneShot(clip);
	}
	
	
	public void playRandom(AudioClip[] clips)
	{
		// Random.Range with integers excludes the upper bound, so each clip is equally likely; the
		// array must not be empty, and playback goes through GSceneGame.sound so that object's
		// enabled flag applies.
		GSceneGame.sound.play(clips[ UnityEngine.Random.Range(0, clips.Length) ]);
	}

	
	public void enable(bool doEnable)
	{
		SoundEnabled = doEnable;
	}

	
	public bool isEnabled() { return SoundEnabled; }

	
}
