// Stand-in for Unity's UI (UnityEngine.UI): a button's interactable flag and a text's string; nothing
// is drawn.
namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text;
	}
}
