// Stand-in for UnityEngine.Pose (Unity engine math type): a position and a rotation.
namespace UnityEngine
{
    public struct Pose
    {
        public Vector3 position;
        public Quaternion rotation;
    }
}
