/*
 * Only exposes a UISlider field, DownloadProgress, and holds no logic.
 */
using System.Xml.Serialization;
using UnityEngine;

public class WorkshopLoadingScene : MonoBehaviour
{
    public UISlider DownloadProgress;
}
