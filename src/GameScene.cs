/*
 * Runs one level. A static handoff through SetNextGame supplies the game to play, and Start waits
 * for Load to bring up resources, rendering, audio and the LevelPlayer before it fades in, starts
 * the music and begins play. While a level is playing, Update turns keyboard, controller and
 * Android buttons into side-panel and pause-menu actions, and it pauses time and audio whenever
 * the mouse leaves the window. LevelComplete records progress, then shows either the complete
 * panel or the game-complete sequence. ReturnToLevelSelect and GameComplete both fade out and run
 * Unload before loading another scene.
 */
using System.Collections;
using UnityEngine;

public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Set by another scene before this one loads and read in Load. Because it is static it stays
    /// set across scene loads, so the last game handed over is played again if nothing new is set.
    /// </summary>
    private static GameDefinition _nextGame;

    private static bool _isPausedForOffScreen = false;

    public LevelPlayer LevelPlayer;

    public LevelCompletePanel LevelCompletePanel;

    public OTSpriteBatch StaticSpriteBatch;

    public NoiseSquareEffect NoiseSquareEffect;

    public GameObject LoadingUIRoot;

    public SidePanel SidePanel;

    public PauseMenuPanel PauseMenuPanel;

    public TutorialController TutorialController;

    public LocalLevelGameController LocalLevelGameController;

    private System.Collections.Generic.IList<ILevelDefinition> _levelDefinitions;

    /// <summary>
    /// Null until the first Update during play; it lets the off-screen check react only when the
    /// cursor has actually moved.
    /// </summary>
    private Vector3? _lastMousePosition;

    public GameDefinition CurrentGame { get; private set; }

    /// <summary>
    /// While true, Update ignores all input and the off-screen check, and OnApplicationPause shows
    /// no menu; LevelComplete sets it before the game-complete fade.
    /// </summary>
    public bool IsModalWindowOpen { get; set; }

    public bool ControlLocked { get; set; }

    private void Awake()
    {
        // The loading UI is shown from the first frame and hidden again as the last step of Load.
        LoadingUIRoot.SetActiveRecursively(true);
    }

    public static void SetNextGame(GameDefinition game)
    {
        _nextGame = game;
    }

    private IEnumerator Start()
    {
        // Play begins only after loading and the fade-in have both finished, so nothing moves
        // while the screen is black.
        yield return StartCoroutine(Load());

        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFromBlack();
        yield return StartCoroutine(screenFade.WaitForFade());

        // Only SteamLocal mode initializes the local controller here, although its Load runs for
        // every mode.
        if (CurrentGame.Mode == GameMode.SteamLocal)
        {
            yield return StartCoroutine(LocalLevelGameController.Initialize());
        }

        MusicPlayer.Instance.Play(CurrentGame.Level.Music);

        LevelPlayer.Play();
    }

    private IEnumerator Load()
    {
        // Polls once per frame until the resource manager reports ready.
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        yield return StartCoroutine(ResourceManager.Instance.StartScene());

        yield return StartCoroutine(OrthelloManager.Instance.EnableOrthello());

        // Each object is enabled on its own frame, the sprite batch before the level player.
        StaticSpriteBatch.gameObject.active = true;
        yield return null;

        LevelPlayer.gameObject.active = true;
        yield return null;

        // When the scene opens without a prior SetNextGame, it falls back to bonus mode with
        // BLevel08.
        if (_nextGame == null)
        {
            _nextGame = new GameDefinition { Mode = GameMode.Bonus, Level = new BLevel08() };
        }

        CurrentGame = _nextGame;

        // Stores this level as the last played one in the current level select data, or in the
        // main one when none is set.
        LevelSelectData levelSelectData = LevelSelectScene.LevelSelectData ?? LevelSelectData.MainLevelSelect;
        levelSelectData.LastPlayedLevel = CurrentGame.Level.Id;

        NoiseSquareEffect.Initialize(CurrentGame.Level.BgColor, CurrentGame.Level.EffectColors);
        MouseCursor.CursorColor = CurrentGame.Level.BgColor;

        AudioManager audioManager = AudioManager.Get("Game");

        // The level registers its audio with the manager before the level is built and before
        // LoadAndUnload runs.
        CurrentGame.Level.Load(audioManager);
        Level level = CurrentGame.Level.CreateLevel();

        audioManager.LoadAndUnload();

        LevelPlayer.Initialize(this, level);

        yield return StartCoroutine(LocalLevelGameController.Load(this));

        yield return null;

        LoadingUIRoot.SetActiveRecursively(false);
    }

    private IEnumerator Unload()
    {
        // Level play stops before Orthello is disabled.
        LevelPlayer.Stop();
        yield return StartCoroutine(OrthelloManager.Instance.DisableOrthello());
    }

    public IEnumerator End()
    {
        ScreenFade screenFade = ScreenFade.Instance;
        // The screen and the audio fade together, and unloading waits until the screen fade ends.
        screenFade.FadeToBlack();
        AudioPlayer.Instance.FadeOut();
        yield return StartCoroutine(screenFade.WaitForFade());

        yield return StartCoroutine(Unload());
    }

    private void Update()
    {
        // Everything below, input and mouse tracking alike, is skipped unless a level is playing
        // and no modal window is open.
        if (LevelPlayer.IsPlaying && !IsModalWindowOpen)
        {
            // Input is ignored while paused off screen, where only the mouse check below can
            // resume play. The else-if chain acts on at most one input per frame, in this order of
            // priority.
            if (!IsPausedForOffScreen)
            {
                // On Android only the back and menu buttons are read: back resets the level and
                // menu opens the pause menu.
                if (AndroidUtil.IsAndroid)
                {
                    if (AndroidUtil.BackButtonPressed)
                    {
                        SidePanel.ResetClicked();
                    }
                    else if (AndroidUtil.MenuButtonPressed)
                    {
                        PauseMenuPanel.Show();
                    }
                }
                else if ((Input.GetKeyDown(KeyCode.Escape) || ControllerManager.GetPauseButtonPressed()))
                {
                    PauseMenuPanel.Show();
                }
                else if ((Input.GetKeyDown(KeyCode.R) || ControllerManager.GetResetButtonPressed()))
                {
                    SidePanel.ResetClicked();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    // Number keys 1 to 5 press side-panel pieces 0 to 4.
                    SidePanel.SimulatePiecePress(0);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    SidePanel.SimulatePiecePress(1);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    SidePanel.SimulatePiecePress(2);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4))
                {
                    SidePanel.SimulatePiecePress(3);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha5))
                {
                    SidePanel.SimulatePiecePress(4);
                }
                else if (ControllerManager.GetPreviousButtonPressed())
                {
                    SidePanel.SimulatePreviousPiecePress();
                }
                else if (ControllerManager.GetNextButtonPressed())
                {
                    SidePanel.SimulateNextPiecePress();
                }
            }

            Vector3 mousePosition = Input.mousePosition;

            // The first sample only records the position, so the pause state can change only on a
            // later frame in which the cursor has moved.
            if (!_lastMousePosition.HasValue)
            {
                _lastMousePosition = mousePosition;
            }
            else if (mousePosition != _lastMousePosition.Value)
            {
                _lastMousePosition = mousePosition;

                // A cursor that does not move never changes the state, so a cursor left outside
                // keeps the game paused until it moves back in.
                if (IsPausedForOffScreen)
                {
                    // Inside means 0 <= x < Screen.width and 0 <= y < Screen.height; on a
                    // 1280-wide screen, x = 1280 already counts as outside.
                    if (mousePosition.x >= 0.0f && mousePosition.x < Screen.width &&
                        mousePosition.y >= 0.0f && mousePosition.y < Screen.height)
                    {
                        IsPausedForOffScreen = false;
                    }
                }
                else
                {
                    if (mousePosition.x < 0.0f || mousePosition.x >= Screen.width ||
                        mousePosition.y < 0.0f || mousePosition.y >= Screen.height)
                    {
                        IsPausedForOffScreen = true;
                    }
                }
            }
        }
    }

    private void OnApplicationPause()
    {
        // Shows the pause menu under the same conditions Update uses for input.
        if (LevelPlayer.IsPlaying && !IsModalWindowOpen)
        {
            PauseMenuPanel.Show();
        }
    }

    public static bool IsPausedForOffScreen
    {
        get
        {
            return _isPausedForOffScreen;
        }
        set
        {
            // Pausing sets time scale and audio pitch to 0 and stops rumble. Resuming sets both
            // back to 1 but does not restart rumble. Time.timeScale is global, so the value
            // outlives this scene.
            if (value)
            {
                Time.timeScale = 0.0f;
                AudioPlayer.Instance.Pitch = 0.0f;
                RumbleManager.Instance.Stop();
                _isPausedForOffScreen = true;
            }
            else
            {
                Time.timeScale = 1.0f;
                AudioPlayer.Instance.Pitch = 1.0f;
                _isPausedForOffScreen = false;
            }
        }
    }

    public void LevelComplete()
    {
        // Only Main, Bonus and SteamWorkshop modes store completion. The Contains check keeps
        // duplicates out of the list, so it saves only on a first completion.
        if (CurrentGame.Mode == GameMode.Main || CurrentGame.Mode == GameMode.Bonus || CurrentGame.Mode == GameMode.SteamWorkshop)
        {
            GameState gameState = GameState.Instance;
            if (!gameState.LevelsCompleted.Contains(CurrentGame.Level.Id))
            {
                gameState.LevelsCompleted.Add(CurrentGame.Level.Id);
                gameState.Save();
            }
        }

        // Stats are reported for every mode.
        StatsManager.LevelCompleted(CurrentGame);

        MusicPlayer.Instance.Stop();
        SidePanel.Hide();
        LevelSelectData levelSelectData = LevelSelectScene.LevelSelectData;
        // Game-complete runs only when level select data exists, its GoToGameComplete flag is set,
        // and this is its last level. IsModalWindowOpen is set first so that Update stops handling
        // input during the fade.
        if (levelSelectData != null && levelSelectData.GoToGameComplete && CurrentGame.Level.Id == levelSelectData.LastLevelId)
        {
            IsModalWindowOpen = true;
            StartCoroutine(GameComplete());
        }
        else
        {
            LevelCompletePanel.Show();
        }
        // SteamLocal mode also notifies its controller, whichever panel is shown.
        if (CurrentGame.Mode == GameMode.SteamLocal)
        {
            LocalLevelGameController.LevelCompleted();
        }
    }

    public IEnumerator ReturnToLevelSelect()
    {
        yield return StartCoroutine(End());

        // SteamLocal and SteamWorkshop each return to their own selection scene, and every other
        // mode returns to LevelSelect.
        if (CurrentGame.Mode == GameMode.SteamLocal)
        {
            Application.LoadLevel("LocalLevelSelect");
        }
        else if (CurrentGame.Mode == GameMode.SteamWorkshop)
        {
            Application.LoadLevel("WorkshopLevelSelect");
        }
        else
        {
            Application.LoadLevel("LevelSelect");
        }
    }
    private IEnumerator GameComplete()
    {
        ScreenFade screenFade = ScreenFade.Instance;
        // Fades to white with duration argument 5, then unloads and loads the GameComplete scene;
        // the music was already stopped in LevelComplete.
        screenFade.FadeTo(Color.white, 5f);
        yield return StartCoroutine(screenFade.WaitForFade());

        yield return StartCoroutine(Unload());
        Application.LoadLevel("GameComplete");
    }
}
