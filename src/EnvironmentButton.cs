/*
 * Shows on the attached Button the sprite for the saved environment index. In Awake it reads that
 * index from the PlayerPrefs key "DPCSE", defaulting to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnvironmentButton : MonoBehaviour
{

    public List<Sprite> environmentImages;
    Button envButton;

    void Awake()
    {
        envButton = GetComponent<Button>();
        CheckCurrentEnv();
    }

    void CheckCurrentEnv()
    {
        SetCurrentEnvironment(PlayerPrefs.GetInt("DPCSE", 0));
    }

    public void SetCurrentEnvironment(int index)
    {
        // index must be a valid position in environmentImages.
        envButton.image.sprite = environmentImages[index];
    }

}
