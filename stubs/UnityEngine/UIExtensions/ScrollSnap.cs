// Stand-in for the community UnityEngine.UI.Extensions package: ScrollSnap, which starts its scroll rect at startNormalizedPosition.
namespace UnityEngine.UI.Extensions
{
	public class ScrollSnap : MonoBehaviour
	{
		public float startNormalizedPosition;

		private void Start()
		{
			var scrollRect = GetComponent<ScrollRect>();
			if (scrollRect != null)
				scrollRect.horizontalNormalizedPosition = startNormalizedPosition;
		}
	}
}
