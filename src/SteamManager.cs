/*
 * On Awake, destroys the whole game object it is attached to, along with that object's other
 * components.
 */
using System;
using UnityEngine;

internal class SteamManager : MonoBehaviour
{
    private void Awake()
    {
        UnityEngine.Object.Destroy(gameObject);
        return;
    }
}
