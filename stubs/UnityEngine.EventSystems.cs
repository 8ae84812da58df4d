// Stand-in for Unity's event system (UnityEngine.EventSystems): the drag handlers' types. The host calls the handlers
// where Unity's event system would.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
