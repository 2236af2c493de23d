// Stand-in for UnityEngine.UI.Scrollbar (Unity UI): a Selectable whose target graphic the lists fade; nothing is drawn or dragged.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
    }
}
