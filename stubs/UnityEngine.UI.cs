// Stand-in for the Unity engine's UI: plain components that hold the values set on them. The host
// clicks a button itself, and only while it is enabled and on screen.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public Image image;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
