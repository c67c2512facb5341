// Stand-in for UnityEngine.Pose (Unity engine math type): a position.
namespace UnityEngine
{
    public struct Pose
    {
        public Vector3 position;
    }
}
