using System.Collections;
using UnityEngine;

/// <summary>
/// Shown after the last main level: fades in from the white the game scene faded to, and the accept
/// button, a click or Escape fades to black and returns to the main menu.
/// </summary>
public class GameCompleteScene : MonoBehaviour
{
    private const float FADE_IN_DURATION = 2.0f;

    private bool _ready;

    private IEnumerator Start()
    {
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFrom(Color.white, FADE_IN_DURATION);
        yield return StartCoroutine(screenFade.WaitForFade());

        _ready = true;
    }

    private void Update()
    {
        if (_ready && (ControllerManager.GetAcceptButtonPressed() || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape)))
        {
            _ready = false;
            StartCoroutine(End());
        }
    }

    private IEnumerator End()
    {
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeToBlack();
        yield return StartCoroutine(screenFade.WaitForFade());

        Application.LoadLevel("MainMenu");
    }
}
