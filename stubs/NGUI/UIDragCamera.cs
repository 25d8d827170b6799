// Stand-in for NGUI's UIDragCamera, written for this project from the way the game calls it.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	// The camera that dragging over this object moves.
	public UIDraggableCamera draggableCamera;
}
