/*
 * Runs a clothing-options panel that fades in and out through its CanvasGroup alpha and applies a
 * chosen outfit to the peacock's renderers. ShowOptions and HideOptions each start one fade and
 * swap the toggle button's sprite. The isRunning flag and the object's active state keep fades
 * from overlapping. SetCloth saves the chosen index under the PlayerPrefs key "DPCSC". It then
 * copies that entry's textures onto the renderers and closes both the controller's options and
 * this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelClothes : MonoBehaviour
{

    public PeacockDemo controller;
    public CanvasGroup thisPanel;
    public List<PeacockClothProps> textureRerences;
    public SkinnedMeshRenderer Lhand, Rhand, body, crest, tail, head, rob;
    public MeshRenderer rob2;
    public List<SkinnedMeshRenderer> allTails;
    public AnimationCurve inCurve, outCurve;
    public Image panelButton;
    internal int currentCloth;
    /// <summary>
    /// True while a fade is in progress. A show or hide request that arrives during a fade is
    /// ignored, not queued.
    /// </summary>
    bool isRunning = false;
    public void ShowOptions()
    {
        // Showing is skipped while the panel is already active, so a second call cannot restart
        // the fade-in.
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

    public void SetCloth(string id)
    {
        // int.Parse throws on text that is not a number, and the result must index
        // textureRerences.
        int clothid = int.Parse(id);
        currentCloth = clothid;
        PlayerPrefs.SetInt("DPCSC", clothid);
        // Renderer.materials gives this renderer its own material instances, so only these
        // renderers change and shared assets stay untouched.
        Lhand.materials[0].SetTexture("_MainTex", textureRerences[clothid].boduTexture);
        Rhand.materials[0].SetTexture("_MainTex", textureRerences[clothid].boduTexture);
        body.materials[0].SetTexture("_MainTex", textureRerences[clothid].boduTexture);
        body.materials[1].SetTexture("_MainTex", textureRerences[clothid].boduTexture);
        head.materials[0].SetTexture("_MainTex", textureRerences[clothid].boduTexture);

        rob.materials[0].SetTexture("_MainTex", textureRerences[clothid].robTexture);
        rob.materials[1].SetTexture("_MainTex", textureRerences[clothid].robTexture);
        rob.materials[0].SetTexture("_MainTex", textureRerences[clothid].robTexture);

        tail.materials[0].SetTexture("_MainTex", textureRerences[clothid].tailTexture);
        tail.materials[1].SetTexture("_MainTex", textureRerences[clothid].tailTexture);

        crest.materials[0].SetTexture("_MainTex", textureRerences[clothid].crestTexture);
        crest.materials[1].SetTexture("_MainTex", textureRerences[clothid].crestTexture);

        // rob2 and allTails are optional and are skipped when left unassigned.
        if (rob2 != null)
        {
            rob2.materials[0].SetTexture("_MainTex", textureRerences[clothid].robTexture);
            rob2.materials[1].SetTexture("_MainTex", textureRerences[clothid].robTexture);
            rob2.materials[0].SetTexture("_MainTex", textureRerences[clothid].robTexture);
        }

        if (allTails != null)
        {
            for (int k = 0; k < allTails.Count; k++)
            {
                allTails[k].materials[0].SetTexture("_MainTex", textureRerences[clothid].tailTexture);
                allTails[k].materials[1].SetTexture("_MainTex", textureRerences[clothid].tailTexture);
            }
        }

        controller.HideOptions();
        // If the fade-in is still running, this call is ignored and the panel stays open.
        HideOptions();
    }

    IEnumerator DoDisplayAnim(Vector2 fromTO, AnimationCurve curve)
    {
        isRunning = true;
        // A rate of 1 / 0.35 ≈ 2.86 per second makes each fade last about 0.35 s, or roughly 21
        // frames at 60 fps.
        float rate = 1.0f / 0.35f;
        float i = 0.0f;

        while (i < 1.0f)
        {
            i += rate * Time.deltaTime;
            thisPanel.alpha = Mathf.Lerp(fromTO.x, fromTO.y, curve.Evaluate(i));
            yield return 0;
        }
        isRunning = false;
        // Only a fade that ends at zero alpha deactivates the panel; a fade-in leaves it shown.
        if (fromTO.y == 0.0f)
            gameObject.SetActive(false);
    }

}
