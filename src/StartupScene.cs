/*
 * Applies the saved resolution and full-screen setting in Awake, then Start initializes HOTween
 * and loads the Apparition scene.
 */
using Holoville.HOTween;
using UnityEngine;

public class StartupScene : MonoBehaviour
{
    private void Awake()
    {
        GameState gameState = GameState.Instance;
        Screen.SetResolution(gameState.ScreenWidth, gameState.ScreenHeight, gameState.FullScreen);
    }

    private void Start()
    {
        HOTween.Init(true);
        Application.LoadLevel("Apparition");
    }
}
