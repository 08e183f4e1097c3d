using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The ad pop-up's countdown: shows the whole seconds left, down to 0.
/// </summary>
public class AdvertisePopUp : MonoBehaviour {

	public Text timerText;

	/// <summary>
	/// A new call starts the count again.
	/// </summary>
	public void StartTimer(float time)
	{
		StopAllCoroutines();
		StartCoroutine(CountDown(time));
	}

	IEnumerator CountDown(float time)
	{
		float rate = 1/time;
		float i = 0;

		while(i < 1){
			i += rate * Time.deltaTime;
			timerText.text = Mathf.CeilToInt(Mathf.Lerp(time , 0 , i)).ToString();
			yield return 0;
		}
	}
}
