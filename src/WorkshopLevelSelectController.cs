using UnityEngine;

/// <summary>
/// Placeholder behaviour for the workshop level select screen; it holds nothing.
/// </summary>
public class WorkshopLevelSelectController : MonoBehaviour
{
}
