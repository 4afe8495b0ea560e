// Part of the plain stand-in for the Unity engine.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        [SerializeField] private string _sortingLayerName = "Default";
        [SerializeField] private int _sortingOrder;

        public string sortingLayerName
        {
            set => _sortingLayerName = value;
        }

        public int sortingOrder
        {
            set => _sortingOrder = value;
        }
    }
}
