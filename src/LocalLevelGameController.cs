/*
 * Game-scene controller whose Load removes itself and its UI unless the current game is in
 * GameMode.SteamLocal mode, and otherwise starts with all four UI roots hidden. Initialize
 * finishes at once and LevelCompleted does nothing.
 */
using UnityEngine;
using System.Collections;

public class LocalLevelGameController: MonoBehaviour
{
    public GameObject UiRoot;
    public GameObject PublishUiRoot;
    public GameObject BusyUiRoot;
    public GameObject ResultUiRoot;
    public UILabel PublishPromptLabel;
	public UILabel PublishButtonLabel;
    public UILabel BusyLabel;
    public UILabel ResultLabel;
    public GameObject NextButton;

    private const int SCREENSHOT_WIDTH = 638;
    private const int SCREENSHOT_HEIGHT = 358;

    private GameScene _gameScene;
    private byte[] _screenshotBytes;

    public Material SnapshotMaterial;
    public UITexture SnapshotTexture;
    public GameObject OverlayObject;
    
    public IEnumerator Load(GameScene gameScene)
    {
        _gameScene = gameScene;

        // For any other mode, both the UI root and this component's GameObject are destroyed and
        // the coroutine ends, so the hiding below never runs.
        if (_gameScene.CurrentGame.Mode != GameMode.SteamLocal)
        {
            Destroy(UiRoot);
            Destroy(gameObject);
            yield break;
        }

        UiRoot.SetActive(false);
        PublishUiRoot.SetActive(false);
        BusyUiRoot.SetActive(false);
        ResultUiRoot.SetActive(false);
    }

    public IEnumerator Initialize()
    {
        yield break;
    }
    
    public void LevelCompleted()
    {
    }
}
