using UnityEngine;
using System.Collections;

/// <summary>
/// Colours the sky for the rain: fades to the rain colour and back to the clear one, and flashes
/// lightning.
/// Each change stops the one before, so only one colour change runs at a time.
/// </summary>
public class ChangeEnvironment : MonoBehaviour {

	public Camera sky;
	public Color clearSkyColor, rainSkyColor, lightningColor;
	public AnimationCurve fadeCurve;

	public static ChangeEnvironment instance;

	void Awake()
	{
		instance = this;
	}

	public void SetRainColor()
	{
		StopAllCoroutines();
		StartCoroutine(FadeSky(rainSkyColor));
	}

	public void ImmedeateChangeToRainSky()
	{
		StopAllCoroutines();
		sky.backgroundColor = rainSkyColor;
	}

	public void SetLightningBolt()
	{
		StopAllCoroutines();
		sky.backgroundColor = lightningColor;
	}

	public void SetClearSky()
	{
		StopAllCoroutines();
		StartCoroutine(FadeSky(clearSkyColor));
	}

	IEnumerator FadeSky(Color to)
	{
		// A 1 second fade from whatever the sky shows now.
		Color from = sky.backgroundColor;
		float rate = 1f;
		float i = 0;

		while(i < 1){
			i += rate * Time.deltaTime;
			sky.backgroundColor = Color.Lerp(from , to , fadeCurve.Evaluate(i));
			yield return 0;
		}
	}
}
