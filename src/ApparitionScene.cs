using System.Collections;
using UnityEngine;

/// <summary>
/// The splash shown after startup: it waits until the Resources scene (which ResourceManager starts
/// loading on first access) is ready, then opens the main menu.
/// </summary>
public class ApparitionScene : MonoBehaviour
{
    private IEnumerator Start()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        Application.LoadLevel("MainMenu");
    }
}
