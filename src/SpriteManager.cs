/*
 * Singleton set in Awake that holds open and close sprites.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public Sprite openSymbol;
	public Sprite closeSymbol;

	public static SpriteManager instance;

	void Awake(){
		instance = this;
	}

}
