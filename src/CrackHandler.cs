/*
 * Plays a glass-crack effect on a set of UI images. PerformCrackAnimation hides the images, stops
 * running coroutines, shows this object, spins the image parent to a random angle and starts
 * PerformCrackAnim. After the given delay, that coroutine plays the break sound and fills every
 * image from 0 to 1, waits one second, then chains into RemoveCrack. RemoveCrack drains the fill
 * and hides the object. StopCrackAnimation can cut this chain short at any point.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CrackHandler : MonoBehaviour
{
  
    public List<Image> crackImages;
    public Transform crackImagesParent;
    public AnimationCurve animCurve;

    private Coroutine crackAnimRoutine;
    private Coroutine closeCrackCoRoutine;

    public void PerformCrackAnimation(float playAfter)
    {
        DisableAllCracks();
        // Stops any earlier crack or removal so two coroutines never write fillAmount at the same
        // time; the object must be active before StartCoroutine, since Unity cannot run coroutines
        // on an inactive object.
        StopAllCoroutines();
        gameObject.SetActive(true);
        // The integer Random.Range excludes its upper bound, so the angle is a whole number of
        // degrees from 0 to 360.
        crackImagesParent.eulerAngles = new Vector3(0, 0, Random.Range(0, 361));
        crackAnimRoutine = StartCoroutine(PerformCrackAnim(0.25f, playAfter));
    }

    public void StopCrackAnimation()
    {
        StopAllCoroutines();
        StopCoroutines();
        gameObject.SetActive(false);
    }

    void DisableAllCracks()
    {
        for (int i = 0; i < crackImages.Count; i++)
        {
            crackImages[i].gameObject.SetActive(false);
        }
    }

    void EnableAllCracks()
    {
        for (int i = 0; i < crackImages.Count; i++)
        {
            crackImages[i].gameObject.SetActive(true);
        }
    }

    void StopCoroutines()
    {
        if (crackAnimRoutine != null)
        {
            StopCoroutine(crackAnimRoutine);
        }
    }

    IEnumerator PerformCrackAnim(float time, float playAfter)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        // playAfter delays both the sound and the appearance of the cracks.
        yield return new WaitForSeconds(playAfter);
        SoundTrigger.instance.PlayGlassBreak();
        EnableAllCracks();
        // With time 0.25, rate is 4, so at 60 fps i grows by about 0.067 per frame and the fill
        // takes about 15 frames. The last step can push i slightly past 1.
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            // Lerp clamps its t to 0..1, so fillAmount stays in range even if the curve
            // overshoots.
            float fillValue = Mathf.Lerp(0.0f, 1.0f, animCurve.Evaluate(i));

            for (int k = 0; k < crackImages.Count; k++)
            {
                crackImages[k].fillAmount = fillValue;
            }
            // Yields for one frame.
            yield return 0;
        }
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(RemoveCrack(0.2f));
    }

    IEnumerator RemoveCrack(float time)
    {

        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            float fillValue = Mathf.Lerp(1.0f, 0.0f, animCurve.Evaluate(i));
            for (int k = 0; k < crackImages.Count; k++)
            {
                crackImages[k].fillAmount = fillValue;
            }
            yield return 0;
        }
        // Turning the object off also ends every coroutine still running on it.
        gameObject.SetActive(false);
    }
}
