/*
 * Holds peacock helpers that set the emission rate of every feather particle system, reset the
 * Animator's "idle" trigger and replay the feather-blast effect.
 */
using UnityEngine;

public class Peacock : MonoBehaviour
{
    public GameObject featherBlastParticles;
    public ParticleSystem[] featherParticles;

    public void SetNumberOfFeatherParticles(int number)
    {
        for (int i = 0; i < featherParticles.Length; i++)
            featherParticles[i].emissionRate = number;
    }
    public void ResetTriggers()
    {
        GetComponent<Animator>().ResetTrigger("idle");
    }

    public void PlayFeatherBlastParticles()
    {
        // Turning the object off and on again restarts any effect set to play when it is enabled.
        featherBlastParticles.SetActive(false);
        featherBlastParticles.SetActive(true);
    }
}
