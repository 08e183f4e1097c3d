using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Looks up the Button on the same GameObject in Awake.
/// </summary>
public class EnvironmentButton : MonoBehaviour
{

    public List<Sprite> environmentImages;
    Button envButton;

    void Awake()
    {
        envButton = GetComponent<Button>();
    }

    void CheckCurrentEnv()
    {
      
    }

    public void SetCurrentEnvironment(int index)
    {
       
    }

}
