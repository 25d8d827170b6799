/*
 * Has no members; the SteamManager it requires destroys the object on Awake.
 */
using System.Xml.Serialization;
using UnityEngine;

[RequireComponent(typeof(SteamManager))]
public class SteamWorkshop : MonoBehaviour
{
}
