/*
 * Singleton set in Awake. Its methods play AudioController clips and set
 * peacockHandler.isAnimationRunning. EndClip clears the flag and fades out the clip last started
 * by PlayAudioClip.
 */
using UnityEngine;

public class SoundTrigger : MonoBehaviour {
	
	public PeacockDemo peacockHandler;

	/// <summary>
	/// Empty until PlayAudioClip runs, so an earlier EndClip passes an empty name to Stop.
	/// </summary>
	string currentClip = string.Empty;
	
	public static SoundTrigger instance;

	void Awake()
	{
		instance = this;
	}

	public void PlayBite()
	{
		peacockHandler.isAnimationRunning = true;
		AudioController.Play("Squake");
		peacockHandler.peacock.PlayFeatherBlastParticles();
	}

	public void PlayTalk()
	{
		peacockHandler.isAnimationRunning = true;
		// The integer range appends 5..11 to the clip name.
		AudioController.Play("Squake"+ UnityEngine.Random.Range(5,12));
	}

	public void PlayDance()
	{
		peacockHandler.isAnimationRunning = true;
		AudioController.Play("Happy");
	}

	public void PlayFeed()
	{
		peacockHandler.isAnimationRunning = true;
		AudioController.Play("Tasty");
	}

	public void PlayFly()
	{
		peacockHandler.isAnimationRunning = true;
		AudioController.Play("Flying");
	}

	public void PlaySpread()
	{
		peacockHandler.isAnimationRunning = true;
		AudioController.Play("LookAtMe");
	}

	public void PlayRoundFeather()
	{
		peacockHandler.isAnimationRunning = true;
		AudioController.Play("LookAtMe");
	}

	public void EndClip()
	{
		peacockHandler.isAnimationRunning = false;
		AudioController.Stop(currentClip , 1f);
	}

	public void PlayGlassBreak(){
		AudioController.Play("Glass Break");
	}

	public void YAY(){

	}

	/// <summary>
	/// Fades out the previously tracked clip over 1 s before starting and tracking the new one.
	/// </summary>
	public void PlayAudioClip(string clipName)
	{
		EndClip();
		peacockHandler.isAnimationRunning = true;
		currentClip = clipName;
		AudioController.Play(currentClip);
	}

	

}
