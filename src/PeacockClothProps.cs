/*
 * Four textures that make up one outfit, chosen by index in PanelClothes.SetCloth.
 */
using UnityEngine;

[System.Serializable]
public class PeacockClothProps
{
    public Texture boduTexture;
    public Texture robTexture;
    public Texture tailTexture;
    public Texture crestTexture;
}
