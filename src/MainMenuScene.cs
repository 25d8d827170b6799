/*
 * Main menu and option pages driven by a small state machine. Transitioning blocks input, Default
 * is the main menu, and Options, Controls and ControllerOptions are nested pages, each entered
 * from and returned to its parent page. Awake fills the option widgets from the saved GameState,
 * and the widget change handlers write straight back into GameState. OptionsOkClicked saves the
 * settings and applies a changed resolution or full-screen setting. Handlers that change scene or
 * quit first fade the picture and audio out with End.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class MainMenuScene : MonoBehaviour
{
    private const string AUDIO_MANAGER_NAME = "MainMenu";

    private State _state;
    private IMusic _music;
    private Resolution[] _resolutions;
    private int _currentResolution;

    public GameObject MainRoot;
    public GameObject MainMobileRoot;
    public GameObject MainMobileDemoRoot;
    public GameObject MainPCRoot;
    public GameObject MainPCDemoRoot;
    public GameObject OptionsRoot;
    public GameObject OptionsPCRoot;
    public GameObject OptionsMobileRoot;
    public UICheckbox AlternateControlSchemeCheckbox;
    public UICheckbox UnlockAllLevelsCheckbox;
    public UICheckbox FullScreenCheckbox;
    public UILabel CurrentResolutionLabel;
    public UISlider VolumeSlider;
    public UISlider LeftStickSensitivitySlider;
    public UISlider RightStickSensitivitySlider;
    public UISlider VibrationSlider;
    public GameObject VibrationRoot;
    public UILabel VersionLabel;
    public GameObject ControlsRoot;
    public GameObject ControllerOptionsRoot;
    public PulseEffect PulseEffect;

    /// <summary>
    /// Finishes at once with yield break; it loads the title music into the "MainMenu" audio
    /// manager before this scene starts.
    /// </summary>
    public static IEnumerator Preload()
    {
        AudioManager audioManager = AudioManager.Get(AUDIO_MANAGER_NAME);

        TitleMusic music = new TitleMusic();
        music.Load(audioManager);

        audioManager.LoadAndUnload();

        yield break;
    }

    private void Awake()
    {
        _state = State.Transitioning;
        // Resets the time scale, which the game scene's off-screen pause may have left at 0.
        Time.timeScale = 1.0f;

        GameState gameState = GameState.Instance;
        UnlockAllLevelsCheckbox.startsChecked = gameState.UnlockAllLevels;
        VolumeSlider.sliderValue = gameState.Volume;
        VersionLabel.text = string.Format("v{0}", Game.Version);

        VibrationRoot.SetActive(false);

        AlternateControlSchemeCheckbox.startsChecked = gameState.AlternateControlScheme;
        // The stored sensitivity is turned back into a 0–1 slider value; for example, 1.55 gives
        // (1.55 - 0.1) / 2.9 = 0.5.
        LeftStickSensitivitySlider.sliderValue = NormalizeSensitivityReverse(gameState.ControllerLeftStickSensitivity);
        RightStickSensitivitySlider.sliderValue = NormalizeSensitivityReverse(gameState.ControllerRightStickSensitivity);
        VibrationSlider.sliderValue = gameState.ControllerVibration;

        FullScreenCheckbox.startsChecked = gameState.FullScreen;
        // Sorted by height, then stably by width, so the list runs by width and by height within
        // one width, e.g. 800x600, 1024x600, 1024x768.
        _resolutions = (from r in (from r in Screen.resolutions orderby r.height select r)
                        orderby r.width
                        select r).ToArray();

        // If no entry matches the saved size, the last and widest entry is chosen.
        // UpdateCurrentResolution then writes the choice back into GameState.
        _currentResolution = _resolutions.Length - 1;
        for (var i = 0; i < _resolutions.Length; i++)
        {
            if (_resolutions[i].width == gameState.ScreenWidth &&
                _resolutions[i].height == gameState.ScreenHeight)
            {
                _currentResolution = i;
            }
        }
        UpdateCurrentResolution();
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine(Load());

        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFromBlack();
        // Music starts together with the fade-in here, not after it.
        MusicPlayer.Instance.Play(_music);
        yield return StartCoroutine(screenFade.WaitForFade());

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

        _music = new TitleMusic();
        _music.Load(audioManager);

        audioManager.LoadAndUnload();

        EnableMainRoot();

        // The background is found by name and, only when it exists, handed to the pulse effect.
        GameObject buyFullVersionBackground = GameObject.Find("BuyFullVersionBackground");
        if (buyFullVersionBackground != null)
        {
            this.PulseEffect.BuyFullVersionSprite = buyFullVersionBackground.GetComponent<UIWidget>();
        }
        yield return null;
    }

    private void Update()
    {
        if (_state == State.Default)
        {
            // Back quits the application from the main menu and acts like OK on the Options page.
            // It is not handled on the Controls or ControllerOptions pages.
            if (AndroidUtil.BackButtonPressed)
            {
                _state = State.Transitioning;
                Application.Quit();
            }
        }
        else if (_state == State.Options)
        {
            if (AndroidUtil.BackButtonPressed)
            {
                OptionsOkClicked();
            }
        }
    }

    private IEnumerator End()
    {
        ScreenFade screenFade = ScreenFade.Instance;
        // The picture and the audio fades use the same duration argument, 1.0, and only the screen
        // fade is awaited.
        screenFade.FadeTo(Color.black, 1.0f);
        AudioPlayer.Instance.FadeOut(1.0f);

        yield return StartCoroutine(screenFade.WaitForFade());
    }

    private void EnableMainRoot()
    {
        MainRoot.SetActiveRecursively(true);
        OptionsRoot.SetActiveRecursively(false);

        // MainRoot is enabled with all its children, then the mobile and demo variants are turned
        // off again, leaving MainPCRoot active.
        MainMobileRoot.SetActive(false);
        MainMobileDemoRoot.SetActive(false);
        MainPCDemoRoot.SetActive(false);

        // The bonus levels button stays hidden until the last level of the main selection is in
        // the completed list.
        if (!GameState.Instance.LevelsCompleted.Contains(LevelSelectData.MainLevelSelect.LastLevelId))
        {
            GameObject bonusButton = GameObject.Find("BonusLevelsButton");
            if (bonusButton != null)
            {
                bonusButton.SetActiveRecursively(false);
            }
        }

        // The workshop button is hidden whenever it is found.
        GameObject workshopButton = GameObject.Find("WorkshopButton");
        if (workshopButton != null)
        {
            workshopButton.SetActive(false);
        }
    }

    private void EnableOptionsRoot()
    {
        MainRoot.SetActiveRecursively(false);
        OptionsRoot.SetActiveRecursively(true);

        // Mobile options are switched off again after the recursive enable, so the PC options
        // remain.
        OptionsMobileRoot.SetActiveRecursively(false);
    }

    private IEnumerator PlayClicked()
    {
        if (_state == State.Default)
        {
            // Switching to Transitioning before the fade stops a second click from starting
            // another scene change.
            _state = State.Transitioning;
            yield return StartCoroutine(End());

            LevelSelectScene.LevelSelectData = LevelSelectData.MainLevelSelect;
            Application.LoadLevel("LevelSelect");
        }
    }

    private IEnumerator BonusLevelsClicked()
    {
        if (_state == State.Default)
        {
            _state = State.Transitioning;
            yield return StartCoroutine(End());

            LevelSelectScene.LevelSelectData = LevelSelectData.BonusLevelSelect;
            Application.LoadLevel("LevelSelect");
        }
    }

    private void OptionsClicked()
    {
        if (_state == State.Default)
        {
            _state = State.Options;
            
            if (!OptionsRoot.active)
            {
                EnableOptionsRoot();
            }
        }
    }

    private void ControlsClicked()
    {
        if (_state == State.Options)
        {
            _state = State.Controls;
            ControlsRoot.SetActive(true);
            OptionsRoot.SetActive(false);
        }
    }

    private IEnumerator BuyFullVersionClicked()
    {
        if (_state == State.Default)
        {
            _state = State.Transitioning;
            yield return StartCoroutine(End());

            // Opens a web page after the fade, then quits.
            Application.OpenURL("http://www.desura.com/games/micron");
            Application.Quit();
        }
    }

    private IEnumerator QuitClicked()
    {
        if (_state == State.Default)
        {
            _state = State.Transitioning;
            yield return StartCoroutine(End());

            Application.Quit();
        }
    }

    private void OptionsOkClicked()
    {
        if (_state == State.Options)
        {
            _state = State.Default;

            if (OptionsRoot.active)
            {
                EnableMainRoot();
            }

            GameState gameState = GameState.Instance;
            // Settings are saved each time the options close. The screen mode changes only if the
            // size or the full-screen flag differs from the current screen.
            gameState.Save();

            if (Screen.fullScreen != gameState.FullScreen ||
                Screen.width != gameState.ScreenWidth ||
                Screen.height != gameState.ScreenHeight)
            {
                Screen.SetResolution(gameState.ScreenWidth, gameState.ScreenHeight, gameState.FullScreen);
            }
        }
    }

    private void ControlsOkClicked()
    {
        if (_state == State.Controls)
        {
            _state = State.Options;
            ControlsRoot.SetActive(false);
            OptionsRoot.SetActive(true);
        }
    }

    private void ControllerOptionsClicked()
    {
        if (_state == State.Controls)
        {
            _state = State.ControllerOptions;
            ControlsRoot.SetActive(false);
            ControllerOptionsRoot.SetActive(true);
        }
    }

    private void ControllerOptionsOkClicked()
    {
        if (_state == State.ControllerOptions)
        {
            _state = State.Controls;
            ControllerOptionsRoot.SetActive(false);
            ControlsRoot.SetActive(true);
        }
    }

    private void AlternateControlSchemeChecked(bool isChecked)
    {
        GameState gameState = GameState.Instance;
        // Each handler writes to GameState only on a real change; saving happens in
        // OptionsOkClicked.
        if (isChecked != gameState.AlternateControlScheme)
        {
            gameState.AlternateControlScheme = isChecked;
        }
    }

    private void UnlockAllLevelsChecked(bool isChecked)
    {
        GameState gameState = GameState.Instance;
        if (isChecked != gameState.UnlockAllLevels)
        {
            gameState.UnlockAllLevels = isChecked;
        }
    }

    private void VolumeSliderChanged(float value)
    {
        GameState gameState = GameState.Instance;
        if (value != gameState.Volume)
        {
            gameState.Volume = value;
            // The volume also goes to the audio player at once, so the change is heard while the
            // slider moves.
            AudioPlayer.Instance.Volume = value;
        }
    }

    private static float NormalizeSensitivity(float sliderValue)
    {
        // Maps a 0–1 slider value to 0.1–3.0; for example, 0.5 gives 0.1 + 0.5 * 2.9 = 1.55.
        // NormalizeSensitivityReverse is its inverse.
        return 0.1f + (sliderValue * 2.9f);
    }

    private static float NormalizeSensitivityReverse(float sensitivityValue)
    {
        return (sensitivityValue - 0.1f) / 2.9f;
    }

    private void LeftStickSensitivitySliderChanged(float value)
    {
        GameState gameState = GameState.Instance;

        float sensitivityValue = NormalizeSensitivity(value);
        // The comparison uses the converted value, so GameState holds the sensitivity rather than
        // the slider position.
        if (sensitivityValue != gameState.ControllerLeftStickSensitivity)
        {
            gameState.ControllerLeftStickSensitivity = sensitivityValue;
        }
    }

    private void RightStickSensitivitySliderChanged(float value)
    {
        GameState gameState = GameState.Instance;

        float sensitivityValue = NormalizeSensitivity(value);
        if (sensitivityValue != gameState.ControllerRightStickSensitivity)
        {
            gameState.ControllerRightStickSensitivity = sensitivityValue;
        }
    }

    private void VibrationSliderChanged(float value)
    {
        GameState gameState = GameState.Instance;
        if (value != gameState.ControllerVibration)
        {
            gameState.ControllerVibration = value;
        }
    }

    private void FullScreenChecked(bool isChecked)
    {
        GameState gameState = GameState.Instance;
        if (isChecked != gameState.FullScreen)
        {
            gameState.FullScreen = isChecked;
        }
    }

    private void NextResolutionClicked()
    {
        // Wraps forward: with 4 entries, index 3 goes to 0.
        _currentResolution = (_currentResolution + 1) % _resolutions.Length;
        UpdateCurrentResolution();
    }

    private void PreviousResolutionClicked()
    {
        // Wraps backward: index 0 goes to the last entry.
        _currentResolution--;
        if (_currentResolution < 0)
        {
            _currentResolution = _resolutions.Length - 1;
        }
        UpdateCurrentResolution();
    }

    private void UpdateCurrentResolution()
    {
        // Updates the label and stores the size in GameState at once; OptionsOkClicked is what
        // applies it to the screen. Awake also calls it.
        Resolution resolution = _resolutions[_currentResolution];
        CurrentResolutionLabel.text = resolution.width + " x " + resolution.height;

        GameState gameState = GameState.Instance;
        gameState.ScreenWidth = resolution.width;
        gameState.ScreenHeight = resolution.height;
    }

    /// <summary>
    /// Transitioning blocks every handler, and each page's OK handler returns to the page that
    /// opened it.
    /// </summary>
    private enum State
    {
        Transitioning,
        Default,
        Options,
        Controls,
        ControllerOptions
    }
}
