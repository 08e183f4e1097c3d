/*
 * Runs an environment-options panel with the same 0.35 s CanvasGroup fade and isRunning guard as
 * the clothing panel. SetEnvironment switches which environment object is active and saves the
 * index under "DPCSE", the key EnvironmentButton reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelEnvironment : MonoBehaviour
{

    public List<GameObject> allEnvironments;
    public PeacockDemo controller;
    public CanvasGroup thisPanel;
    public AnimationCurve inCurve, outCurve;
    public Image panelButton;
    internal int currentEnv;
    bool isRunning = false;
    public void ShowOptions()
    {
        if (isRunning || gameObject.activeSelf)
            return;
        gameObject.SetActive(true);
        StartCoroutine(DoDisplayAnim(new Vector2(0.0f, 1.0f), inCurve));

        panelButton.sprite = SpriteManager.instance.closeSymbol;
    }

    public void HideOptions()
    {
        if (isRunning || !gameObject.activeSelf)
            return;
        StartCoroutine(DoDisplayAnim(new Vector2(1.0f, 0.0f), outCurve));
        panelButton.sprite = SpriteManager.instance.openSymbol;
    }

    public void SetEnvironment(string id)
    {
        // The old environment is turned off before currentEnv is overwritten; otherwise it would
        // stay visible.
        allEnvironments[currentEnv].SetActive(false);
        // int.Parse throws on text that is not a number, and the index must lie within
        // allEnvironments.
        currentEnv = int.Parse(id);
        PlayerPrefs.SetInt("DPCSE", currentEnv);
        allEnvironments[currentEnv].SetActive(true);
        controller.HideOptions();
        HideOptions();
    }

    IEnumerator DoDisplayAnim(Vector2 fromTO, AnimationCurve curve)
    {
        isRunning = true;
        float rate = 1.0f / 0.35f;
        float i = 0.0f;

        while (i < 1.0f)
        {
            i += rate * Time.deltaTime;
            thisPanel.alpha = Mathf.Lerp(fromTO.x, fromTO.y, curve.Evaluate(i));
            yield return 0;
        }
        isRunning = false;
        if (fromTO.y == 0.0f)
            gameObject.SetActive(false);
    }

}
