/*
 * Draws a software cursor as NGUI widgets that follow VirtualMouse, and hides the system cursor
 * every frame. Only one instance is kept through the static Instance; later copies destroy
 * themselves in Awake. The cursor shows only after mouse movement since the last touch, with the
 * static Visible2 switch on and more than three LateUpdates without a touch. While a MusicPlayer
 * exists, step-0 beat events start a pulse that fades the fill colour between CursorColor and
 * black.
 */
using UnityEngine;

public class MouseCursor: MonoBehaviour
{
    public static MouseCursor Instance;
    public Transform CursorTransform;
    public UIWidget CursorOutlineSprite;
    public UIWidget CursorFillSprite;

    /// <summary>
    /// Movement sets Visible and a touch clears it, while Visible2 is an outside switch; both must
    /// be true to draw.
    /// </summary>
    private static bool Visible = false;
    public static bool Visible2 = true;
    public static Color CursorColor = Color.black;

    private UIRoot root;
    private bool lastVisible;
    private Vector2 lastMousePosition;
    private int updatesWithNoTouch;

    private float pulseTime;
    private float pulseStartTime;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        
        root = GetComponent<UIRoot>();
        CursorTransform.gameObject.SetActive(false);

        Screen.showCursor = false;
        Visible = true;
    }

	void Start ()
	{
		lastMousePosition = VirtualMouse.Position;
	}
	
	void Update()
	{
		MusicPlayer musicPlayer = MusicPlayer.Instance;

        if (musicPlayer != null)
        {
            musicPlayer.HandleBeatEvents(HandleBeatEvents);
        }
        else
        {
            // With no music player the pulse is cleared, so the fill stays black.
            pulseTime = 0.0f;
            pulseStartTime = 0.0f;
        }

        Screen.showCursor = false;
	}

    void LateUpdate()
    {
        UpdateCursor();
    }

    void UpdateCursor()
    {
        if (VirtualMouse.Position != lastMousePosition)
        {
            Visible = true;
            lastMousePosition = VirtualMouse.Position;
        }

        if (Input.touchCount == 0)
        {
            updatesWithNoTouch++;
        }
        else
        {
            updatesWithNoTouch = 0;
            Visible = false;
            lastMousePosition = VirtualMouse.Position;
        }

        // More than three means the cursor reappears on the fourth touch-free LateUpdate after a
        // touch.
        var visible = Visible && Visible2 && updatesWithNoTouch > 3;

        if (visible != lastVisible)
        {
            CursorTransform.gameObject.SetActive(visible);
            lastVisible = visible;
        }

        if (!visible) return;

        // Converts screen pixels to UIRoot units: manualHeight 720 on a 1080-pixel screen gives
        // 0.667, so mouse (300, 540) becomes (200, 360) and is placed at y = -720 + 360 = -360.
        float x_scale = (float)root.manualHeight / Screen.height;

        var pos = VirtualMouse.Position * x_scale;
        CursorTransform.localPosition = new Vector3(pos.x, -root.manualHeight + pos.y, 0); //transform Y from top left to bottom left coords
		
        Color color = Color.black;

        if (pulseStartTime > 0.0f && pulseTime > 0.0f)
        {
            // PingPong over half the pulse length, cubic-eased: with a 2-second pulse the value
            // climbs from 0 to 1 in one second and falls back in the next, blending from the
            // brightened CursorColor to black.
            float lerp = Holoville.HOTween.Core.Easing.Cubic.EaseInOut(Mathf.PingPong(Time.time - pulseStartTime, pulseTime / 2), 0, 1, pulseTime / 2);
            color = Color.Lerp(CursorColor.ApplyBrightness(1), Color.black, lerp);
        }

        CursorFillSprite.color = color.ApplyColorAlpha(0.2f);
    }

    void HandleBeatEvents(BeatEvent beatEvent)
    {
        if (beatEvent.Step == 0)
        {
            var musicPlayer = MusicPlayer.Instance;

            // One pulse spans four music steps and restarts on every step-0 beat.
            pulseTime = musicPlayer.StepTime * 4;
            pulseStartTime = Time.time;
        }
    }
}
