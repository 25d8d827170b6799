/*
 * A singleton that appears only after an additive async load of the "Resources" scene, triggered
 * the first time Instance is read. Awake of the copy in that scene registers it and keeps its
 * persistent objects across loads. Start then waits for the Orthello manager, runs the preloads in
 * order and sets Ready.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour
{
    private static ResourceManager _instance;
	private static bool _loading;
	private bool _ready;   
   
	public static ResourceManager Instance {
		get {
			// Returns null until that scene's Awake runs; _loading keeps repeated reads from
			// requesting the load again.
			if(_instance == null && !_loading) {	
				Application.LoadLevelAdditiveAsync("Resources");
				_loading = true;			
			}
			return _instance;	
		}
	}
	
	public static bool Ready {
		get { return Instance != null && Instance._ready; }
	}
	
    public Object[] PersistentObjects;
	
    private void Awake() {
        _instance = this;
        _loading = false;
        for(var i = 0; i < PersistentObjects.Length; i++) {
            DontDestroyOnLoad(PersistentObjects[i]);
        }
    }
	
	private System.Collections.IEnumerator Start() {	
		while(!OrthelloManager.Instance.Ready) {			
			yield return null;
		}

		yield return StartCoroutine(AudioPlayer.Preload());
		yield return StartCoroutine(MainMenuScene.Preload());
		GameState.Preload();		
		
		yield return null;
		
		_ready = true;
		// Once ready it disables itself, since nothing else needs per-frame work.
		enabled = false;
	}
	
	public System.Collections.IEnumerator StartScene() {
		yield break;
	}
}
