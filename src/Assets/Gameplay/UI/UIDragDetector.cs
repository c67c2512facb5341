/*
 * Turns a UI drag on this object into a Gesture drag, with the pointer position scaled to the 0..1
 * range of the screen.
 */
using UnityEngine;

public class UIDragDetector : MonoBehaviour
{
    private void OnDrag(Vector2 delta)
	{
        Vector2 currentPos = UICamera.lastEventPosition;
        currentPos.x = Mathf.Clamp01(currentPos.x / Screen.width);
        currentPos.y = Mathf.Clamp01(currentPos.y / Screen.height);
        DragInfo dragInfo = new DragInfo(currentPos, delta, 1, 0, false);

        Gesture.Dragging(dragInfo);
	}
}
