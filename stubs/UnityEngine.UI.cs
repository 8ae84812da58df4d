// Stand-in for Unity's UI (UnityEngine.UI): the components' fields the game reads and writes, nothing drawn.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public Transform content;
		public bool horizontal = true;
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
