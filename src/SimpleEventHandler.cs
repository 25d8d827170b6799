/// <summary>
/// Generic callback whose only argument is the sender, typed T.
/// </summary>
public delegate void SimpleEventHandler<T>(T sender);
