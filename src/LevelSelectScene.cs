/*
 * Level selection screen. Load prepares resources and music, then Start fades in and switches to
 * Default, the only state that accepts input. A level click is only stored; Update acts on it
 * later by building a GameDefinition with the mode of the static LevelSelectData, handing it to
 * GameScene and loading the game scene asynchronously. The static LevelSelectData is set by the
 * calling scene and defaults to the bonus selection.
 */
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;

public class LevelSelectScene : MonoBehaviour
{
    private const string AUDIO_MANAGER_NAME = "LevelSelect";

    private State _state;
    private IMusic _music;

    private ILevelDefinition _selectedLevel;
    private bool _loadingLevel;
    public UnityEngine.GameObject LoadingUIRoot;

    public LevelSelectPanel LevelSelectPanel;

    public WorkshopLevelSelectController WorkshopLevelSelectController;

    public LocalLevelSelectController LocalLevelSelectController;

    public static LevelSelectData LevelSelectData { get; set; }

    private void Awake()
    {
        _state = State.Transitioning;
        // Resets the time scale, which the game scene's off-screen pause may have left at 0.
        Time.timeScale = 1.0f;

        LoadingUIRoot.SetActiveRecursively(false);

        if (LevelSelectData == null)
        {
            LevelSelectData = global::LevelSelectData.BonusLevelSelect;
        }
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine(Load());

        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFromBlack();

        yield return StartCoroutine(screenFade.WaitForFade());

        MusicPlayer.Instance.Play(_music);

        _state = State.Default;
    }

    private IEnumerator Load()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        MouseCursor.CursorColor = Color.black;

        yield return StartCoroutine(ResourceManager.Instance.StartScene());

        AudioManager audioManager = AudioManager.Get(AUDIO_MANAGER_NAME);

        _music = new GroovyMusic();
        _music.Load(audioManager);

        audioManager.LoadAndUnload();

        LevelSelectPanel.Initialize();
        yield return null;
    }

    private void Update()
    {
        if (_state == State.Default)
        {
            if (_selectedLevel != null)
            {
                // Leaving Default at once keeps a second LoadGame from starting on a later frame.
                _state = State.Transitioning;
                StartCoroutine(LoadGame());
            }
            else if (AndroidUtil.BackButtonPressed)
            {
                MainMenuClicked();
            }
        }
    }

    public IEnumerator End()
    {
        // Also blocks input when End is started from outside this class.
        _state = State.Transitioning;

        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeToBlack();
        AudioPlayer.Instance.FadeOut();
        yield return StartCoroutine(screenFade.WaitForFade());
    }

    public void GoToScene(string scene)
    {
        StartCoroutine(DoGoToScene(scene));
    }

    private IEnumerator DoGoToScene(string scene)
    {
        // Requests made outside Default are dropped, so only one scene change can begin.
        if (_state == State.Default)
        {
            _state = State.Transitioning;
            yield return StartCoroutine(End());

            Application.LoadLevel(scene);
        }
    }

    private void MainMenuClicked()
    {
        GoToScene("MainMenu");
    }

    public void LevelButtonClicked(ILevelDefinition level)
    {
        // Clicks are ignored while transitioning.
        if (_state == State.Default)
        {
            _selectedLevel = level;
        }
    }

    private IEnumerator LoadGame()
    {
        _state = State.Transitioning;
        yield return StartCoroutine(End());

        GameDefinition game = new GameDefinition
        {
            Mode = LevelSelectData.GameMode,
            Level = _selectedLevel
        };

        GameScene.SetNextGame(game);

        // State stays at Transitioning, so no input is accepted while the game scene loads.
        LoadingUIRoot.SetActiveRecursively(true);
        Application.LoadLevelAsync("Game");
    }

    private enum State
    {
        Transitioning,
        Default
    }
}
