/*
 * Runs a timed rain sequence. DoRainEffect starts it only when the static isRainingSeason flag
 * shows none is running. The sequence darkens the sky through ChangeEnvironment, dims the sun,
 * plays rain particles and audio, and rolls for lightning each frame. It then restores the sky and
 * light.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RainEffect : MonoBehaviour {

	public static bool isRainingSeason = false;

	public List<ParticleSystem> rainParticles;
	public GameObject rainObject;

	public float rainDuration;
	public Light sunLight;

	public ParticleSystem featherParticles;

	/// <summary>
	/// Percent chance per loop step that a lightning flash happens.
	/// </summary>
	[Range(0 ,100)]public float lightningPosibility;

	void OnEnable(){
		foreach(ParticleSystem system in rainParticles){
			// Rain is drawn on the ForeGround sorting layer at order 10.
			system.renderer.sortingLayerName = "ForeGround";
			system.renderer.sortingOrder = 10;
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.R))
		{
			 DoRainEffect();
		}
	}

	public void DoRainEffect()
	{
		if(!isRainingSeason)
			StartCoroutine(RainEffectAnimator());
	}

	IEnumerator EffectLightning()
	{
		// Integer arguments give 0..99, so a value of 30 strikes on about 30% of steps.
		float rnd = Random.Range(0,100);
		if(rnd < lightningPosibility)
		{
			ChangeEnvironment.instance.SetLightningBolt();
			
			rainObject.SetActive(true);
			
			if(Random.Range(0,5) > 1){
				AudioController.Play("LightningBolt");
			}
			yield return new WaitForSeconds(0.05f);
		}else{
			ChangeEnvironment.instance.ImmedeateChangeToRainSky();
			rainObject.SetActive(false);
		}
		
		yield return 0;
	}
	
	void ToggleRain(bool state)
	{
		foreach(ParticleSystem system in rainParticles){
			if(state){
				system.Play();
			}else{
				system.Stop();
			}
		}
	}
	


	IEnumerator RainEffectAnimator()
	{
		isRainingSeason = true;
		
		float rate = 1/rainDuration;
		float i = 0;
		
		ChangeEnvironment.instance.SetRainColor();
		StartCoroutine(FadeLight(1f , 0.5f , 0.25f));

		// The third particle system starts one second early, so the list needs at least three
		// entries.
		rainParticles[2].Play();
		
		yield return new WaitForSeconds(1);
		
		ToggleRain(true);
		
		AudioController.Play("Raining");
		
		while(i < 1){

			i += rate * Time.deltaTime;
			
			// Each step waits for EffectLightning to finish, an extra 0.05 s whenever lightning
			// strikes.
			yield return StartCoroutine(EffectLightning());
			
			yield return 0;
		}

		AudioController.Stop("Raining", 2);

		ToggleRain(false);

		ChangeEnvironment.instance.SetClearSky();
		StartCoroutine(FadeLight(1f , 0.25f , 0.5f));

		// The flag is cleared before the final 1 s wait, so a new rain can start while rainObject
		// is still waiting to be hidden.
		isRainingSeason = false;
		
		yield return new WaitForSeconds(1f);

		rainObject.SetActive(false);
	}

	IEnumerator FadeLight(float time , float from , float to)
	{
		float rate = 1/time;
		float i = 0;

		while(i < 1){

			i += rate * Time.deltaTime;
			sunLight.intensity = Mathf.Lerp(from , to , i);
			yield return 0;
		}
	}


}
