#region Using Statements

using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using System.Collections;

#endregion

/// <summary>
/// The pause menu panel.
/// </summary>
public class PauseMenuPanel : MonoBehaviour {
    private const float ANIMATION_DURATION = 0.5f;

    #region Fields
    
    /// <summary>
    /// The anchor is only enabled while the menu is shown, so it does not reposition the panel
    /// while hidden or during tweens.
    /// </summary>
    private UIAnchor _anchor;
    private UIPanel _panel;
    private UIWidget _overlay;
    private Color _overlayVisibleColor;
    private Color _overlayHiddenColor;
    private Vector3 _panelVisiblePosition;
    private Vector3 _panelHiddenPosition;
    // Audio Player
    private AudioPlayer _audioPlayer;
    // Is pause menu open    
    private bool _isOpen;  
    // Last frame this menu was opened on
    private int _frameOpened;

    #endregion

    #region Editor Fields

    public GameObject OverlayObject;
    public GameScene GameScene;
    public UISlider VolumeSlider;

    #endregion

    #region Unity Lifecycle

    private void  Awake() {
        // Restore saved volume setting
        VolumeSlider.sliderValue = GameState.Instance.Volume;
    }

    private void Start() {
        // Components
        _anchor = GetComponent<UIAnchor>();
        _panel = GetComponentInChildren<UIPanel>();

        // Overlay
        OverlayObject.SetActiveRecursively(true);
        _overlay = OverlayObject.GetComponentInChildren<UIWidget>();
        _overlayVisibleColor = _overlay.color;
        _overlayHiddenColor = UnityUtil.ApplyColorAlpha(_overlayVisibleColor, 0.0f);

        // Panel
        UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        _panelVisiblePosition = new Vector3(0.0f, 0.0f, -20.0f);
        // The menu is hidden one full virtual screen height below, so it slides in from
        // off-screen.
        _panelHiddenPosition = new Vector3(0.0f, -uiRoot.manualHeight, _panelVisiblePosition.z);

        _audioPlayer = AudioPlayer.Instance;

        Hide();
    }

    private void Update() {
        // Check for 'back' button or menu key
        if (_isOpen && Time.frameCount != _frameOpened) {
            // Windows
            if (Input.GetKeyDown(KeyCode.Escape) ||
                AndroidUtil.MenuButtonPressed ||
                ControllerManager.GetPauseButtonPressed()) {
                ResumeClicked();
            }
        }
    }

    #endregion

    #region Public Methods

    public void Show() {
        // No pause while the tutorial has locked controls.
        if (GameScene.TutorialController.ControlLocked) {
            return;
        }

        // Pause the game
        HOTween.To(this, ANIMATION_DURATION, new TweenParms()
            .Prop("TimeScale", 0.0f)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .Ease(EaseType.EaseOutExpo)
        );

        // Slide the pause menu in
        _panel.transform.localPosition = _panelHiddenPosition;

        HOTween.To(_panel.transform, ANIMATION_DURATION, new TweenParms()
            .Prop("localPosition", _panelVisiblePosition)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .Ease(EaseType.EaseOutBack)
        );

        // The anchor is re-enabled before the panel is activated, so it lays out against the
        // current screen.
        _anchor.enabled = true;
        _panel.gameObject.SetActiveRecursively(true);
        _panel.enabled = true;

        OverlayObject.SetActiveRecursively(true);

        // Notify the game scene that the game is paused
        GameScene.IsModalWindowOpen = true;
        _isOpen = true;
        _frameOpened = Time.frameCount;
    }

    public void Hide() {
        _anchor.enabled = false;
        _panel.gameObject.SetActiveRecursively(false);

        OverlayObject.SetActiveRecursively(false);

        GameScene.IsModalWindowOpen = false;
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Resume button clicked event handler
    /// </summary>
    private void ResumeClicked() {
        // Unpause the game
        HOTween.To(this, ANIMATION_DURATION, new TweenParms()
            .Prop("TimeScale", 1.0f)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .OnComplete(Hide)
            .Ease(EaseType.EaseInExpo)
        );
        HOTween.To(_panel.transform, ANIMATION_DURATION, new TweenParms()
            .Prop("localPosition", _panelHiddenPosition)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .Ease(EaseType.EaseInBack)
        );

        // The menu is marked closed at once, so Update cannot retrigger Resume while the close
        // animation plays.
        _isOpen = false;

        // Save settings
        GameState.Instance.Save();
    }

    /// <summary>
    /// Level select button clicked event handler
    /// </summary>
    private IEnumerator LevelSelectClicked() {
        // End game scene
        yield return StartCoroutine(GameScene.ReturnToLevelSelect());
    }

    /// <summary>
    /// Return to menu button clicked event handler
    /// </summary>
    private IEnumerator MainMenuClicked() {
        // End game scene
        yield return StartCoroutine(GameScene.End());
        // Go to main menu
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Update the volume setting when the slider changes
    /// </summary>
    /// <param name="value">New volume setting</param>
    private void VolumeSliderChanged(float value) {
        GameState gs = GameState.Instance;
        // Writes happen only on a real change, which avoids redundant updates when the slider is
        // first set.
        if (value != gs.Volume)
        {
            // Save volume setting
            gs.Volume = value;
            // Update audio player volume
            _audioPlayer.Volume = value;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Sets the game time scale.
    /// </summary>
    /// <value>The time scale.</value>
    public float TimeScale {
        get {
            return Time.timeScale;
        }

        set {
            Time.timeScale = value;
            // Audio pitch tracks the time scale, so sound slows down with the game.
            _audioPlayer.Pitch = value;

            // The overlay colour blends with the time scale, from the visible colour at 0 to fully
            // transparent at 1.
            _overlay.color = Color.Lerp(_overlayVisibleColor, _overlayHiddenColor, value);

            // Rumble is stopped only once time reaches exactly zero.
            if (value == 0) {
                RumbleManager.Instance.Stop();
            }
        }
    }
    #endregion
}
