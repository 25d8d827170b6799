/*
 * Builds a horizontally scrolling level map from the level select data and then drives it every
 * frame. Initialize walks the level graph tier by tier, placing one button per node, with
 * connecting lines in traditional progression, and grouping them into panels by x position. It
 * also builds a list of background colors and sets the camera limits, the scroll spacer and the
 * drag collider. Update reads those results to pan the camera from controller input and to enable
 * only the panels near the view. It also blends the background colors and shows or hides the arrow
 * buttons. Update does nothing until Initialize has run.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using LevelNode = System.Collections.Generic.KeyValuePair<LevelGraphNode, LevelButton>;

#endregion

/// <summary>
/// Button x and y are in the virtual UI units of UiRoot, with manualHeight as the screen height.
/// </summary>
public class LevelSelectPanel : MonoBehaviour {
    private const float DISTANCE_X = 180.0f;
    private const float DISTANCE_Y = 180.0f;
    private const float ALT_DISTANCE_X = 220.0f;
    private const float BUTTON_WIDTH = 120.0f;
    private const float BUTTON_HEIGHT = 120.0f;
    private const float HORIZONTAL_LINE_WIDTH = 5.0f;
    private const float MOMENTUM_AMOUNT = 50.0f;
    /// <summary>
    /// Color given to a line whose left level is not complete, or whose right button is demo
    /// locked.
    /// </summary>
    private static readonly Color LINE_DISABLED_COLOR = ColorUtil.FromRGB256(31.0f, 31.0f, 31.0f);

    private bool _initialized;
    private List<LevelButton> _levelButtons;
    /// <summary>
    /// Each entry pairs the panel-creation break point x with the panel. Update compares that x
    /// against the camera to enable or disable the panel.
    /// </summary>
    private List<KeyValuePair<float, UIPanel>> _panels;
    private UIDraggableCamera _levelSelectDraggableCamera;
    private Transform _levelSelectCameraTransform;
    /// <summary>
    /// Visible width in virtual units. It is the panel visibility range and is subtracted from the
    /// spacer to get the camera's right limit.
    /// </summary>
    private float _virtualScreenVisibleAreaWidth;
    private float _virtualScreenVisibleAreaOffsetX;
    /// <summary>
    /// Largest camera x. Update clamps the camera position to 0 through this value.
    /// </summary>
    private float _cameraRightLimit;
    /// <summary>
    /// The camera must move more than this since the last visibility pass before panels are
    /// rechecked.
    /// </summary>
    private float _cameraSignificantDelta;
    private float _previousCameraX;
    /// <summary>
    /// Background color stops for MainColorEffect. Update spreads them evenly across 0 through the
    /// right camera limit.
    /// </summary>
    private List<Color> _effectColors;
    private bool _leftButtonPressed;
    private bool _rightButtonPressed;

    private LevelSelectData _levelSelectData;

    /// <summary>
    /// Runs of the same type: each entry is one color slot, and a run's length is how many slots
    /// that type fills.
    /// </summary>
    private static readonly Type[] LEVEL_TYPES_FOR_EFFECTS = new Type[] {
        typeof(EightBitLevel), typeof(EightBitLevel),
        typeof(FireLevel), typeof(FireLevel),
        typeof(JungleLevel), typeof(JungleLevel), typeof(JungleLevel),
        typeof(SpaceLevel), typeof(SpaceLevel), typeof(SpaceLevel),
        typeof(WhiteLevel)
    };

    #region Editor Fields

    public GameObject LevelButtonPrototype;
    public GameObject HorizontalLinePrototype;
    public GameObject DiagonalLinePrototype;
    public GameObject CameraTopLeftMarker;
    public GameObject CameraBottomRightMarker;
    public UIRoot UiRoot;
    public GameObject SpacerRight;
    public LevelSelectScene LevelSelectScene;
    public NoiseSquareEffect NoiseSquareEffect;
    public UIPanel PCButtonsPanel;
    public GameObject LeftButton;
    public GameObject RightButton;
    public UILabel LevelSelectNameLabel;
    public GameObject NoLevelsLabel;
    public Material PreviewMaterial;

    #endregion

    /// <summary>
    /// Must run before Update does anything, because Update returns early until the final step sets
    /// _initialized.
    /// </summary>
    public void Initialize() {
        // Let the pc panel calculate it's position
        PCButtonsPanel.gameObject.SetActiveRecursively(true);

        // Figure out how wide the level screen is
        float maxVirtualHeight = UiRoot.manualHeight;
        // Width follows the aspect ratio. For example, a 1920 by 1080 screen with manualHeight 720
        // gives 1280.
        float virtualScreenWidth = ((float)Screen.width / Screen.height) * maxVirtualHeight;

        // Calculate marker positions
        CameraTopLeftMarker.transform.localPosition = new Vector3(virtualScreenWidth / -2.0f,
            maxVirtualHeight / 2.0f, 0.0f);
        // The bottom marker is raised 80 units off the screen's bottom edge. With the 1280 by 720
        // example the markers sit at (-640, 360) and (640, -280).
        CameraBottomRightMarker.transform.localPosition = new Vector3(virtualScreenWidth / 2.0f,
            maxVirtualHeight / -2.0f + 80.0f, 0.0f);

        float virtualScreenXOffset = virtualScreenWidth / 2.0f;

        _effectColors = new List<Color>();

        int nextEffectColorTypeIndex = 0;
        Type nextEffectColorLevelType = null;

        GameState gs = GameState.Instance;
        // A copy, so unlock-all can add ids below without touching the saved list.
        IList<string> levelsComplete = new List<string>(gs.LevelsCompleted);
        List<string> levelWhitelist = new List<string>();

        _levelSelectData = LevelSelectScene.LevelSelectData;

        if (_levelSelectData.TraditionalLevelProgression) {
            // In traditional progression the root is always playable, and completed levels
            // whitelist their next nodes further down.
            levelWhitelist.Add(_levelSelectData.LevelGraph.RootNode.LevelDefinition.Id);
        }

        LevelSelectNameLabel.text = _levelSelectData.LevelSelectName.ToUpper();

        float diffX;
        // Tier spacing: 180 for traditional, 360 for Steam local or workshop lists, 220 otherwise.
        if (_levelSelectData.TraditionalLevelProgression) {
            diffX = DISTANCE_X;
        } else if (_levelSelectData.GameMode == GameMode.SteamLocal ||
            _levelSelectData.GameMode == GameMode.SteamWorkshop) {
            diffX = DISTANCE_X * 2.0f;
        } else {
            diffX = ALT_DISTANCE_X;
        }

        _levelButtons = new List<LevelButton>();

        Camera uiCamera = UiRoot.GetComponentInChildren<Camera>();
        _levelSelectDraggableCamera = uiCamera.GetComponent<UIDraggableCamera>();
        _levelSelectCameraTransform = uiCamera.transform;
        _panels = new List<KeyValuePair<float, UIPanel>>();

        UIPanel currentPanel = null;
        float panelBreakPointX = 0.0f;
        int tier = 0;

        // Holds the previous tier's nodes and buttons, so lines can be drawn back to them.
        List<LevelNode> prevTierLevels = null;
        // Line depth starts at 0 and falls by one per line.
        int depth = 0;

        // Iterate left to right
        foreach (IEnumerable<LevelGraphNode> nodesAtTier in _levelSelectData.LevelGraphNodesByTier) {
            List<LevelNode> nodeListAtTier = new List<LevelNode>();

            // Iterate upwards(0 first)
            foreach (LevelGraphNode node in nodesAtTier) {
                // x starts half a screen in and steps by diffX per tier, and y is the node's track
                // times 180. With the example, tier 2 in traditional mode gives x = 640 + 360 =
                // 1000.
                Vector3 levelButtonPosition = new Vector3(virtualScreenXOffset + tier * diffX, node.Track * DISTANCE_X, 0.0f);

                // The Steam modes override y with a fixed row, so all their buttons share one
                // line.
                if (_levelSelectData.GameMode == GameMode.SteamLocal) {
                    levelButtonPosition.y = 75.0f;
                } else if (_levelSelectData.GameMode == GameMode.SteamWorkshop) {
                    levelButtonPosition.y = -30.0f;
                }

                // A new panel starts whenever a button passes the break point, which then moves
                // right by the larger of a quarter screen or 1.5 tiers. With 1280 width and diffX
                // 180 the step is 320. At tier 0 the first button (x 640) makes panel key 0 and
                // the second makes key 320. At tier 1 (x 820) it makes key 640, then at tier 2 (x
                // 1000) key 960.
                if (levelButtonPosition.x > panelBreakPointX) {
                    currentPanel = CreatePanel(_panels.Count);

                    _panels.Add(new KeyValuePair<float, UIPanel>(panelBreakPointX, currentPanel));
                    panelBreakPointX += Mathf.Max(virtualScreenWidth / 4.0f, diffX * 1.5f);
                }

                LevelButton levelButton = ((GameObject)Instantiate(LevelButtonPrototype)).GetComponent<LevelButton>();
                levelButton.transform.parent = currentPanel.transform;
                levelButton.transform.localScale = Vector3.one;
                levelButton.transform.localPosition = levelButtonPosition;
                levelButton.Level = node.LevelDefinition;
                levelButton.Number = node.Number;
                // Clicks come back through LevelButtonClicked, which forwards the level to the
                // scene.
                levelButton.LevelButtonClicked = LevelButtonClicked;
                levelButton.IsNodeVisible = _levelSelectData.TraditionalLevelProgression;

                if (_levelSelectData.GameMode == GameMode.SteamLocal) {
                    string levelName = node.LevelDefinition.Name ?? string.Empty;

                    ICustomLevel customLevel = node.LevelDefinition as ICustomLevel;
                    if (customLevel != null) {
                        CustomLevelData customLevelData = customLevel.CustomLevelData;

                        // A status line is added only for custom levels with a positive id whose
                        // status is Published or Modified. The bracketed hex is an NGUI color tag
                        // for that line.
                        if (customLevelData != null && customLevelData.Id > 0) {
                            if (customLevelData.Status == LevelStatus.Published) {
                                levelName += "\n[999999]Published";
                            } else if (customLevelData.Status == LevelStatus.Modified) {
                                levelName += "\n[999999]Modified";
                            }
                        }
                    }

                    levelButton.Name = levelName;
                } else if (_levelSelectData.GameMode == GameMode.SteamWorkshop) {
                    string levelName = node.LevelDefinition.Name ?? string.Empty;
                    levelButton.Name = levelName;

                    ICustomLevel customLevel = node.LevelDefinition as ICustomLevel;
                    if (customLevel != null) {
                        CustomLevelData customLevelData = customLevel.CustomLevelData;

                        if (customLevelData != null && customLevelData.PreviewImage != null) {
                            try {
                                // The zero-sized texture is resized by LoadImage to the decoded
                                // image.
                                Texture2D previewTexture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
                                previewTexture.filterMode = FilterMode.Bilinear;
                                previewTexture.LoadImage(customLevelData.PreviewImage);

						        // Each button gets its own copy of the preview material, so their
						        // textures don't overwrite each other.
						        Material material = new Material(PreviewMaterial);
						        material.mainTexture = previewTexture;
						        levelButton.PreviewMaterial = material;
						        levelButton.PreviewSize = AspectRatioUtil.Resize(
                                    new Vector2(previewTexture.width, previewTexture.height),
                                    new Vector2(175.0f, 175.0f));
                            } catch (Exception e) {
                                // A bad image is only logged, and the button is left with no
                                // preview.
                                Debug.LogError("Failed to load preview image");
                                Debug.LogException(e);
                            }
                        }
                    }
                }

                string levelId = node.LevelDefinition.Id;

                if (gs.UnlockAllLevels) {
                    // With unlock-all, each level counts as complete as it is reached, which also
                    // whitelists its next nodes.
                    levelsComplete.Add(levelId);
                }

                if (levelsComplete.Contains(levelId)) {
                    levelButton.IsLevelComplete = true;

                    // Tiers are walked left to right, so a next node's id is whitelisted before
                    // that node's own button is built.
                    if (_levelSelectData.TraditionalLevelProgression) {
                        levelWhitelist.Add(levelId);
                        for (int i = 0; i < node.NextNodes.Count; ++i)
                            levelWhitelist.Add(node.NextNodes[i].LevelDefinition.Id);
                    }
                }

                // Outside traditional progression every button is enabled.
                if (levelWhitelist.Contains(levelId) || !_levelSelectData.TraditionalLevelProgression) {
                    levelButton.IsLevelEnabled = true;
                }

                levelButton.UpdateState();

                UIDragCamera dragCamera = levelButton.GetComponent<UIDragCamera>();
                // Dragging on a button pans the shared UI camera.
                dragCamera.draggableCamera = _levelSelectDraggableCamera;

                if (prevTierLevels != null && _levelSelectData.TraditionalLevelProgression) {
                    foreach (LevelNode prevTierLevel in prevTierLevels) {
                        if (prevTierLevel.Key.NextNodes.Contains(node)) {
                            UIWidget lineWidget = null;

                            // A line joins each previous-tier node that lists this node as a next
                            // node. It starts one tier to the left at that node's height.
                            if (prevTierLevel.Key.Track == node.Track) {
                                lineWidget = ((GameObject)Instantiate(HorizontalLinePrototype)).GetComponent<UIWidget>();
                                lineWidget.transform.parent = currentPanel.transform;
                                // A horizontal line is scaled to one tier of width, from x minus
                                // diffX to the button.
                                lineWidget.transform.localScale = new Vector3(diffX, HORIZONTAL_LINE_WIDTH, 1.0f);
                                lineWidget.transform.localPosition = new Vector3(levelButtonPosition.x - diffX,
                                    levelButtonPosition.y, 0.0f);
                            } else {
                                lineWidget = ((GameObject)Instantiate(DiagonalLinePrototype)).GetComponent<UIWidget>();
                                lineWidget.transform.parent = currentPanel.transform;
                                // Diagonal height is the previous y minus this y, so it is
                                // negative when this button is higher.
                                lineWidget.transform.localScale = new Vector3(diffX,
                                    prevTierLevel.Value.transform.localPosition.y - levelButtonPosition.y, 1.0f);
                                lineWidget.transform.localPosition = new Vector3(levelButtonPosition.x - diffX,
                                    prevTierLevel.Value.transform.localPosition.y, 0.0f);
                            }

                            // Each new line gets a lower depth than the one before (0, -1, -2 and
                            // so on).
                            lineWidget.depth = depth--;

                            if (!levelsComplete.Contains(prevTierLevel.Key.LevelDefinition.Id) || levelButton.IsLevelDemoLocked) {
                                lineWidget.color = LINE_DISABLED_COLOR;
                            }
                        }
                    }
                }

                _levelButtons.Add(levelButton);

                if (_levelSelectData.Effect == LevelSelectEffect.MainColorEffect) {
                    // Only track 0 nodes feed the color stops, and only until the type table is
                    // used up.
                    if (node.Track == 0 && nextEffectColorTypeIndex < LEVEL_TYPES_FOR_EFFECTS.Length) {
                        Type type = LEVEL_TYPES_FOR_EFFECTS[nextEffectColorTypeIndex];

                        // Matches a level whose class derives from the next expected type.
                        if (type != nextEffectColorLevelType && node.LevelDefinition.GetType().IsSubclassOf(type)) {
                            // Black marks the boundary before each type's block of colors.
                            _effectColors.Add(Color.black);

                            if (levelButton.IsLevelEnabled) {
                                // The button color is darkened to brightness 0.2 for the
                                // background.
                                HSBColor hsbColor = new HSBColor(node.LevelDefinition.ButtonColor);
                                hsbColor.b = 0.2f;
                                Color typeBgColor = hsbColor.ToColor();

                                // The index moves past every entry of this type and stops on the
                                // first entry of the next type, which is then the next type to check.
                                while (nextEffectColorTypeIndex < LEVEL_TYPES_FOR_EFFECTS.Length && LEVEL_TYPES_FOR_EFFECTS[nextEffectColorTypeIndex] == type) {
                                    _effectColors.Add(typeBgColor);
                                    ++nextEffectColorTypeIndex;
                                }

                                nextEffectColorLevelType = type;
                            } else {
                                // The first locked type greys out every remaining slot. It also
                                // adds an extra grey at each type change, in place of the black
                                // boundary. The index then ends at the table's length, so no more
                                // stops are added.
                                nextEffectColorLevelType = type;

                                for (; nextEffectColorTypeIndex < LEVEL_TYPES_FOR_EFFECTS.Length; ++nextEffectColorTypeIndex) {
                                    type = LEVEL_TYPES_FOR_EFFECTS[nextEffectColorTypeIndex];

                                    if (type != nextEffectColorLevelType) {
                                        _effectColors.Add(new Color(0.15f, 0.15f, 0.15f));
                                    }

                                    _effectColors.Add(new Color(0.15f, 0.15f, 0.15f));

                                    nextEffectColorLevelType = type;
                                }
                            }
                        }
                    }
                }

                nodeListAtTier.Add(new LevelNode(node, levelButton));
            }

            ++tier;

            prevTierLevels = nodeListAtTier;
        }

        if (_levelSelectData.Effect == LevelSelectEffect.MainColorEffect) {
            // Closing black stop. With all five types enabled the list is 5 boundaries, 11 type
            // slots and this one, which makes 17.
            _effectColors.Add(Color.black);
        }

        _virtualScreenVisibleAreaWidth = virtualScreenWidth;
        // Equals a quarter of the visible width, because virtualScreenXOffset is half of it. With
        // 1280 width it is 320.
        _virtualScreenVisibleAreaOffsetX = virtualScreenWidth / 2.0f - virtualScreenXOffset / 2.0f;
        _cameraSignificantDelta = 100f;
        // The far-off start value makes the first Update run the panel visibility pass.
        _previousCameraX = -10000.0f;


        // The spacer sits half a screen past the last tier's button x. With 3 traditional tiers
        // and 1280 width it is at 640 + 360 + 640 = 1640, so the right limit is 360.
        SpacerRight.transform.localPosition = new Vector3(virtualScreenXOffset + (tier - 1) * diffX + virtualScreenXOffset, 0.0f, 0.0f);
        _cameraRightLimit = SpacerRight.transform.localPosition.x - _virtualScreenVisibleAreaWidth;

        // Size box collider
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        // The collider spans x from 0 to the spacer across the full height, so a drag anywhere on
        // the map is caught.
        boxCollider.size = new Vector3(SpacerRight.transform.localPosition.x, maxVirtualHeight, 1.0f);
        boxCollider.center = new Vector3(boxCollider.size.x / 2.0f, 0.0f, 0.0f);

        // Set camera position
        if (_levelSelectData.LevelCount > 0) {
            LevelButton levelButtonToFocus = _levelButtons.FirstOrDefault(
                b => b.Level.Id == _levelSelectData.LastPlayedLevel);

            // If the last played level isn't available, use the first level
            if (levelButtonToFocus == null) {
                levelButtonToFocus = _levelButtons[0];
            }

            Vector3 oldCameraLocalPosition = _levelSelectCameraTransform.localPosition;

            // The camera x is the button x minus half a screen, clamped to 0 through the right
            // limit. A button at 820 gives 180.
            Vector3 newCameraLocalPosition = new Vector3(
                Mathf.Min(Mathf.Max(levelButtonToFocus.transform.localPosition.x - virtualScreenWidth / 2.0f, 0.0f), _cameraRightLimit),
                oldCameraLocalPosition.y, oldCameraLocalPosition.z);
            _levelSelectCameraTransform.localPosition = newCameraLocalPosition;
        } else if (NoLevelsLabel != null) {
            // With no levels the camera stays put and the empty-state label is shown, with the
            // data's message if there is one.
            NoLevelsLabel.SetActive(true);

            if (_levelSelectData.NoLevelsMessage != null) {
                NoLevelsLabel.GetComponentInChildren<UILabel>().text = _levelSelectData.NoLevelsMessage;
            }
        }

        if (_levelSelectData.Effect == LevelSelectEffect.BonusColorEffect) {
            // The bonus effect uses one fixed dark color on all four noise corners and a black
            // frame. Update does not change it later.
            Color darkerColor = new Color(0.05f, 0.05f, 0.05f);
            NoiseSquareEffect.NoiseSprite.topLeftColor = darkerColor;
            NoiseSquareEffect.NoiseSprite.topRightColor = darkerColor;
            NoiseSquareEffect.NoiseSprite.bottomRightColor = darkerColor;
            NoiseSquareEffect.NoiseSprite.bottomLeftColor = darkerColor;
            NoiseSquareEffect.FrameSprite.color = Color.black;
        }

        _initialized = true;
    }

    /// <summary>
    /// Each panel gets this object's layer and is nudged forward by 0.001 z per index, which sets
    /// its draw order.
    /// </summary>
    private UIPanel CreatePanel(int index) {
        GameObject panelObject = new GameObject(NGUITools.GetName<UIPanel>());
        panelObject.layer = gameObject.layer;

        Transform panelTransform = panelObject.transform;
        panelTransform.parent = transform;
        panelTransform.localPosition = new Vector3(0.0f, 0.0f, (float)index * 0.001f);
        panelTransform.localRotation = Quaternion.identity;
        panelTransform.localScale = Vector3.one;

        return panelObject.AddComponent<UIPanel>();
    }

    #region Unity Lifecycle

	// Update is called once per frame
	private void Update () {
        if (!_initialized) return;

        #region Camera Panning

        // A press gives a small nudge at once and sets the held flag. Release clears it.
        if (ControllerManager.GetPreviousButtonPressed()) {
            LeftButtonPressed();
        }
        if (ControllerManager.GetPreviousButtonReleased()) {
            LeftButtonReleased();
        }
        if (ControllerManager.GetNextButtonPressed()) {
            RightButtonPressed();
        }
        if (ControllerManager.GetNextButtonReleased()) {
            RightButtonReleased();
        }

        // A held left button wins over right. The controller pan axis is used only when neither is
        // held.
        if (_leftButtonPressed) {
            _levelSelectDraggableCamera.Scroll(-0.2f * Time.deltaTime);
        } else if (_rightButtonPressed) {
            _levelSelectDraggableCamera.Scroll(0.2f * Time.deltaTime);
        } else {
            Vector2 direction = ControllerManager.GetPan();

            if (Mathf.Abs(direction.x) > 0) {
                _levelSelectDraggableCamera.Scroll(direction.x * 0.5f * Time.deltaTime);
            }
        }

        #endregion

        // Clamped camera x. All checks below use this value, not the raw position.
        float cameraX = Mathf.Min(Mathf.Max(_levelSelectCameraTransform.localPosition.x, 0.0f), _cameraRightLimit);

        if (Mathf.Abs(cameraX - _previousCameraX) > _cameraSignificantDelta) {
            // Panel visibility inside of the screen
            for (int i = 0; i < _panels.Count; ++i) {
                KeyValuePair<float, UIPanel> kvp = _panels[i];

                // A panel stays enabled while its break point lies within one visible width of the
                // camera plus a quarter screen. With camera 0 and width 1280, keys from -960 to
                // 1600 are enabled.
                if (Mathf.Abs(kvp.Key - cameraX - _virtualScreenVisibleAreaOffsetX) > _virtualScreenVisibleAreaWidth) {
                    if (kvp.Value.enabled) {
                        kvp.Value.enabled = false;
                    }
                } else {
                    if (!kvp.Value.enabled) {
                        kvp.Value.enabled = true;
                    }
                }
            }

            _previousCameraX = cameraX;
        }

        if (_levelSelectData.Effect == LevelSelectEffect.MainColorEffect) {
            // Background Level Type Effect
            float segment = _cameraRightLimit / (_effectColors.Count - 1);
            int colorIndex = Mathf.Clamp(Mathf.FloorToInt(cameraX / _cameraRightLimit * (_effectColors.Count - 1)),
                0, _effectColors.Count - 1);

            // At the first or last stop there is no blending.
            float lerpAmount = colorIndex == 0 || colorIndex == _effectColors.Count - 1 ? 0.0f : (cameraX % segment) / segment;

            // Raising the index to at least 1 keeps index - 1 a valid stop.
            colorIndex = Mathf.Max(1, colorIndex);
            Color leftColor = _effectColors[colorIndex - 1];
            Color middleColor = _effectColors[colorIndex];
            Color rightColor = _effectColors[Mathf.Min(_effectColors.Count - 1, colorIndex + 1)];

            Color lerpLeftColor = Color.Lerp(leftColor, middleColor, lerpAmount);
            Color lerpRightColor = Color.Lerp(middleColor, rightColor, lerpAmount);

            NoiseSquareEffect.NoiseSprite.topLeftColor = lerpLeftColor;
            NoiseSquareEffect.NoiseSprite.bottomLeftColor = lerpLeftColor;
            NoiseSquareEffect.NoiseSprite.topRightColor = lerpRightColor;
            NoiseSquareEffect.NoiseSprite.bottomRightColor = lerpRightColor;
        }

        // At the left end the arrow is hidden and the held flag is cleared, so a held press stops
        // scrolling. The right arrow works the same way.
        if (cameraX <= 0.0f && LeftButton.active) {
            LeftButton.SetActiveRecursively(false);
            _leftButtonPressed = false;
        } else if (cameraX > 0.0f && !LeftButton.active) {
            LeftButton.SetActiveRecursively(true);
        }

        if (cameraX >= _cameraRightLimit && RightButton.active) {
            RightButton.SetActiveRecursively(false);
            _rightButtonPressed = false;
        } else if (cameraX < _cameraRightLimit && !RightButton.active) {
            RightButton.SetActiveRecursively(true);
        }
	}

    #endregion

    #region Event Handlers

    /// <summary>
    /// Called by each button through the delegate set in Initialize.
    /// </summary>
    public void LevelButtonClicked(LevelButton levelButton) {
        LevelSelectScene.LevelButtonClicked(levelButton.Level);
    }

    private void LeftButtonPressed() {
        // Scrolls once at press time. Update then keeps scrolling at 0.2 times the frame time
        // while the flag stays set.
        _levelSelectDraggableCamera.Scroll(-0.05f);
        _leftButtonPressed = true;
    }

    private void LeftButtonReleased() {
        _leftButtonPressed = false;
    }

    private void RightButtonPressed() {
        _levelSelectDraggableCamera.Scroll(0.05f);
        _rightButtonPressed = true;
    }

    private void RightButtonReleased() {
        _rightButtonPressed = false;
    }

    #endregion
}
