#region Using Statements

using Holoville.HOTween;
using UnityEngine;
using System.Collections;

#endregion

/// <summary>
/// The panel shown on the level complete screen.
/// </summary>
public class LevelCompletePanel : MonoBehaviour {
    private const float PANEL_DELAY = 0.5f;
    private const float PANEL_ANIMATION_DURATION = 0.5f;
    private const float OVERLAY_ANIMATION_DURATION = 0.5f;
    /// <summary>
    /// The overlay starts half-transparent white and fades to fully transparent black, giving a
    /// brief flash when the panel is shown.
    /// </summary>
    private static readonly Color OVERLAY_START_COLOR = UnityUtil.ApplyColorAlpha(Color.white, 0.5f);
    private static readonly Color OVERLAY_END_COLOR = UnityUtil.ApplyColorAlpha(Color.black, 0.0f);

    #region Fields

    private UIPanel _panel;
    private UIWidget _overlay;
    private Vector3 _panelVisiblePosition;
    private Vector3 _panelHiddenPosition;
    private bool _hidden;

    #endregion

    #region Editor Fields

    public GameObject OverlayObject;
    public GameScene GameScene;
    public UIWidget PanelBackground;
    public UIRoot UiRoot;

    #endregion

    #region Properties

    public float PanelHeight {
        get {
            // A hidden panel has zero height, so no screen position counts as being inside it.
            if (_hidden) return 0.0f;

            // Converts the background's height from virtual UI units to screen pixels, so it can
            // be compared with a screen position. For example, 80 units at a manual height of 720
            // on a 1080-pixel screen gives 120 pixels.
            return PanelBackground.transform.localScale.y * ((float)Screen.height / UiRoot.manualHeight);
        }
    }

    #endregion

    #region Unity Lifecycle

    private IEnumerator Start() {
        // Components
        _panel = GetComponent<UIPanel>();

        OverlayObject.SetActiveRecursively(true);
        _overlay = OverlayObject.GetComponentInChildren<UIWidget>();

        // Panel positions
        _panelVisiblePosition = new Vector3(0.0f, 0.0f, -20.0f);
        _panelHiddenPosition = new Vector3(0.0f, -80.0f, _panelVisiblePosition.z);

        // Turn camera/root panel on so it can be calculated
        _panel.gameObject.SetActiveRecursively(true);
        _panel.enabled = true;
        // Waits one frame so NGUI can lay out the panel and its anchors before they are frozen and
        // hidden.
        yield return null;

        // Stop UIAnchors from updating the panel, also so it can be calculated 
        foreach (UIAnchor anchor in GetComponentsInChildren<UIAnchor>()) {
            // Anchors stay off from here on, so later position tweens are not overwritten by
            // anchoring.
            anchor.enabled = false;
        }

        _panel.gameObject.SetActiveRecursively(false);
        _panel.enabled = false;

        Hide();
    }
    #endregion

    #region Public Methods

    public void Show() {
        // Overlay animation
        _overlay.color = OVERLAY_START_COLOR;
        // Both tweens ignore the time scale, so they still play while game time is slowed or
        // stopped.
        HOTween.To(_overlay, OVERLAY_ANIMATION_DURATION, new TweenParms()
            .Prop("color", OVERLAY_END_COLOR)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .Ease(EaseType.EaseOutQuad)
        );

        // Panel animation
        _panel.transform.localPosition = _panelHiddenPosition;
        // The panel slides up from its hidden offset after the overlay flash has started.
        HOTween.To(_panel.transform, PANEL_ANIMATION_DURATION, new TweenParms()
            .Delay(PANEL_DELAY)
            .Prop("localPosition", _panelVisiblePosition)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
            .Ease(EaseType.EaseOutQuint)
        );
        _panel.gameObject.SetActiveRecursively(true);
        _panel.enabled = true;

        // Show the overlay
        OverlayObject.SetActiveRecursively(true);

        GameScene.IsModalWindowOpen = true;
        _hidden = false;
    }

    public void Hide() {
        _panel.gameObject.SetActiveRecursively(false);
        OverlayObject.SetActiveRecursively(false);

        // Notify game scene
        GameScene.IsModalWindowOpen = false;
        _hidden = true;
    }

    #endregion

    #region Event handlers

    private IEnumerator OkClicked() {
        // End game scene
        yield return StartCoroutine(GameScene.ReturnToLevelSelect());
    }

    #endregion

    #region Utils

    /// <summary>
    /// Returns true of the specified screen position is inside the panel.
    /// </summary>
    /// <param name="screenPosition">Screen position.</param>
    /// <returns>True if the specified position is in the panel, otherwise false.</returns>
    public bool IsPositionInPanel(Vector2 screenPosition) {
        // Screen y grows upward from the bottom, so the panel covers the band from the bottom edge
        // up to its height.
        return (screenPosition.y <= PanelHeight);
    }

    #endregion
}
