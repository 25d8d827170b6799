/*
 * Shows a frames-per-second reading on the UILabel beside it, recomputed every half second and
 * tinted red, yellow or green by speed.
 */
using UnityEngine;

public class NGUIFPS : MonoBehaviour
{
    private const float UPDATE_INTERVAL = 0.5f;
    private const float COLOR_ALPHA = 0.5f;

    private static readonly Color RED_COLOR = UnityUtil.ApplyColorAlpha(Color.red, COLOR_ALPHA);
    private static readonly Color YELLOW_COLOR = UnityUtil.ApplyColorAlpha(Color.yellow, COLOR_ALPHA);
    private static readonly Color GREEN_COLOR = UnityUtil.ApplyColorAlpha(Color.green, COLOR_ALPHA);

    private UILabel _label;
    private float _accum;
    private int _frames;
    /// <summary>
    /// _timeLeft starts at 0, so the first Update already shows a one-frame reading.
    /// </summary>
    private float _timeLeft;

    void Start()
    {
        _label = GetComponent<UILabel>();
    }

    void Update()
    {
        _timeLeft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale; deltaTime 0.02 at scale 1 adds 50.
        _accum += Time.timeScale / Time.deltaTime;
        _frames++;

        if (_timeLeft <= 0.0)
        {
            // Mean of per-frame rates, not frame count divided by elapsed time.
            float fps = _accum / _frames;
            string format = string.Format("{0:F2} FPS", fps);
            _label.text = format;

            // Below 10 is red, 10 up to 30 yellow, 30 and above green.
            if (fps < 10)
            {
                _label.color = RED_COLOR;
            }
            else if (fps < 30)
            {
                _label.color = YELLOW_COLOR;
            }
            else
            {
                _label.color = GREEN_COLOR;
            }

            _timeLeft = UPDATE_INTERVAL;
            _accum = 0.0f;
            _frames = 0;
        }
    }
}
