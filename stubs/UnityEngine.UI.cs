// Stand-in for Unity's UI components: the text and image that the screens set.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount;
	}
}
