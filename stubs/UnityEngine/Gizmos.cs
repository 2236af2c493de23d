// Stand-in for UnityEngine.Gizmos (Unity engine): editor drawing; does nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
