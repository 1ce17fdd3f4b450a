// Stand-in for the Unity engine's UI text: it holds its values and draws nothing.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }
	public class RectTransform : Transform { }
}
