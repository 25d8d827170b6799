/// <summary>
/// Callback signature for subscribers that receive a BeatEvent.
/// </summary>
public delegate void BeatEventHandler(BeatEvent beatEvent);
