// Stand-in for the Unity engine: UnityEngine.EventSystems, here only the base class of the UI widgets.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of every UI widget (Graphic, Selectable, CanvasGroup's neighbours, layout groups).</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
