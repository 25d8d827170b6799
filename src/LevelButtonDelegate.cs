/// <summary>
/// Callback signature that receives a LevelButton.
/// </summary>
public delegate void LevelButtonDelegate(LevelButton levelButton);
