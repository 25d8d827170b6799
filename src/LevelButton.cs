/*
 * A level-select button that stores level data through its properties and only applies it to its
 * NGUI widgets when UpdateState runs. The setters just store values, so callers set Level, Number,
 * Name, the flags and the preview, then call UpdateState. Playable buttons (enabled and not
 * demo-locked) get full size, the level's colour and scale, sound and (when complete) colour
 * feedback; unfinished ones also pulse through a looping HOTween tween. Other buttons are grey,
 * small and inert, and show a lock when demo-locked. OnClick forwards a click to
 * LevelButtonClicked only for playable buttons.
 */
using Holoville.HOTween;
using UnityEngine;

public class LevelButton: MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Grey at half alpha, used for every button that is not playable, whether merely disabled or
    /// demo-locked.
    /// </summary>
    static readonly Color DISABLED_BACKGROUND_COLOR = ColorUtil.FromRGB256(80, 80, 80).ApplyColorAlpha(0.5f);
    
    /// <summary>
    /// Applied to the Background transform: 120 units for playable buttons, 80 for the rest.
    /// </summary>
    static readonly Vector3 ENABLED_SCALE = new Vector3(120, 120, 1);
    static readonly Vector3 DISABLED_SCALE = new Vector3(80, 80, 1);

    static readonly Color ENABLED_NODE_COLOR = ColorUtil.FromRGB256(127, 127, 127);
    static readonly Color DISABLED_NODE_COLOR = ColorUtil.FromRGB256(31, 31, 31);

    #endregion

    #region Inspector Fields

    public GameObject BackgroundContainer;
    public UIWidget Background;
    public UILabel LevelNumberLabel;
    public UILabel LevelNameLabel;
    public UITexture PreviewTexture;

    public UIWidget Star;
    public UIWidget Node;
    public UIWidget Lock;

    #endregion

    #region Fields

    /// <summary>
    /// Read only in UpdateState's playable branch, for its ButtonColor, so it must be set before
    /// UpdateState whenever the button is enabled and not demo-locked.
    /// </summary>
    ILevelDefinition _level;
	
	int _number;
	string _numberString;
	string _name;

    Material _previewMaterial;
    Vector2 _previewSize;

    bool _isEnabled;
	bool _isComplete;
    bool _isDemoLocked;
    bool _isNodeVisible = true;

    UIButtonColor _buttonColor;
    UIButtonScale _buttonScale;
    UIButtonSound _buttonSound;

    #endregion

    #region Methods

    #region Properties

    public ILevelDefinition Level
    {
        get { return _level; }
        set
        {
            if (value != _level)
            {
                _level = value;
            }
        }
    }
    
    public int Number
	{
		get { return _number; }
		set
		{
			if (value != _number)
			{
				_number = value;
				// Two-digit format used by the number label: 7 becomes "07" and 12 stays "12".
				_numberString = _number.ToString("00");
			}
		}
	}

	public string Name
	{
		get { return _name; }
		set
		{
			if (value != _name)
			{
				_name = value;
			}
		}
	}

    public Material PreviewMaterial
    {
        get { return _previewMaterial; }
        set { _previewMaterial = value; }
    }

    public Vector2 PreviewSize
    {
        get { return _previewSize; }
        set { _previewSize = value; }
    }

	public bool IsLevelComplete
	{
		get { return _isComplete; }
		set
		{
			if (value != _isComplete)
			{
				_isComplete = value;
			}
		}
	}

	public bool IsLevelEnabled
	{
		get { return _isEnabled; }
		set
		{
			if (value != _isEnabled)
			{
				_isEnabled = value;
			}
		}
	}

    public bool IsLevelDemoLocked
    {
        get { return _isDemoLocked; }
        set
        {
            if (value != _isDemoLocked)
            {
                _isDemoLocked = value;
			}
        }
    }

    public bool IsNodeVisible
    {
        get { return _isNodeVisible; }
        set
        {
            if (value != _isNodeVisible)
            {
                _isNodeVisible = value;
            }
        }
    }

    /// <summary>
    /// OnClick invokes this with the button itself, so it must be assigned before a playable button
    /// can be clicked.
    /// </summary>
    public LevelButtonDelegate LevelButtonClicked
    {
        get;
        set;
    }

    #endregion

    #region BehaviourMethods

    public void UpdateState()
    {
        // The three feedback components are fetched together on the first call, with _buttonColor
        // as the marker, and are expected on this same GameObject.
        if (_buttonColor == null)
        {
            _buttonColor = GetComponent<UIButtonColor>();
            _buttonScale = GetComponent<UIButtonScale>();
            _buttonSound = GetComponent<UIButtonSound>();
        }

        // The lock is hidden up front so that only the demo-locked branch shows it again.
        Lock.gameObject.SetActiveRecursively(false);

        // A tween from an earlier UpdateState would keep overriding the background colour.
        HOTween.Kill(Background);

        if (_isEnabled && !_isDemoLocked)
		{
			LevelNumberLabel.gameObject.active = true;
			LevelNumberLabel.text = _numberString;
            // Base colour at half alpha; complete levels keep it, while unfinished levels replace
            // it at 0.6 alpha further down.
            Background.color = _level.ButtonColor.ApplyColorAlpha(0.5f);
            Background.transform.localScale = ENABLED_SCALE;

            if (_isComplete)
            {
                // Only complete levels get hover and press colour feedback, at 0.7 and 0.5 alpha
                // of the level colour.
                _buttonColor.enabled = true;

                _buttonColor.hover = _level.ButtonColor.ApplyColorAlpha(0.7f);
                _buttonColor.pressed = _level.ButtonColor.ApplyColorAlpha(0.5f);
            }
            else
            {
                _buttonColor.enabled = false;
            }

            if (_isNodeVisible)
            {
                Node.color = ENABLED_NODE_COLOR;
            }
            else
            {
                // A hidden node keeps its object active and is just drawn in a clear colour.
                Node.color = Color.clear;
            }

            Star.gameObject.active = _isComplete;
            _buttonScale.enabled = true;
            _buttonSound.enabled = true;

            // Unfinished levels loop a yoyo tween towards a paler, brighter colour.
            if (!_isComplete)
            {
                Background.color = _level.ButtonColor.ApplyColorAlpha(0.6f);
                HSBColor hsbColor = new HSBColor(Background.color);
                // For example, saturation 0.9 and brightness 0.8 give a target of 0.65 and 1.0
                // (clamped). The colour then tweens over 1 second from the 0.6-alpha colour to
                // that target at 0.7 alpha and back, with -1 loops meaning forever.
                hsbColor.s = Mathf.Max(hsbColor.s - 0.25f, 0);
                hsbColor.b = Mathf.Min(hsbColor.b + 0.25f, 1);
                hsbColor.a = 0.7f;
                HOTween.To(Background, 1, new TweenParms().Prop("color", hsbColor.ToColor()).Loops(-1, LoopType.Yoyo).Ease(EaseType.EaseInOutSine));
            }
        }
		else
		{
			LevelNumberLabel.gameObject.active = false;

            Background.color = DISABLED_BACKGROUND_COLOR;
            Background.transform.localScale = DISABLED_SCALE;

            if (_isNodeVisible)
            {
                Node.color = DISABLED_NODE_COLOR;
            }
            else
            {
                Node.color = Color.clear;
            }

			Star.gameObject.active = false;

            // Every feedback component is switched off, so a grey or locked button does not react
            // to hover, press or sound.
            _buttonColor.enabled = false;
            _buttonScale.enabled = false;
            _buttonSound.enabled = false;

            if (_isDemoLocked)
            {
                Lock.gameObject.SetActiveRecursively(true);
            }
		}

        // With no name the label is hidden, so a later UpdateState can show it again.
        if (!string.IsNullOrEmpty(_name))
        {
            LevelNameLabel.text = _name;
            LevelNameLabel.gameObject.SetActive(true);
        }
        else
        {
            LevelNameLabel.gameObject.SetActive(false);
        }

        // The preview is anchored at its bottom; with no material the texture object is hidden.
        if (_previewMaterial != null)
        {
            PreviewTexture.material = _previewMaterial;
            PreviewTexture.transform.localScale = new Vector3(_previewSize.x, _previewSize.y, 1);
            PreviewTexture.pivot = UIWidget.Pivot.Bottom;
            PreviewTexture.gameObject.SetActive(true);
        }
        else
        {
            PreviewTexture.gameObject.SetActive(false);
        }
	}

    void OnClick()
    {
        // Same playable test as in UpdateState, so clicks on grey or locked buttons are dropped.
        if (_isEnabled && !_isDemoLocked)
        {
            LevelButtonClicked(this);
        }
    }

    #endregion

    #endregion
}
