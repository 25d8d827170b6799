// Stand-in for Orthello's OT (its static entry point), OTView and OTObjectType, written for this project from the way the game calls them.
using System;
using UnityEngine;

// The host puts this on the scene's OT GameObject, with a child Camera tagged MainCamera that the view drives.
public class OT : MonoBehaviour
{
	static OT _instance;
	static OTView _view = new OTView();

	public static bool isValid { get { return _instance != null; } }
	public static OTView view { get { return _view; } }
	public static bool runtimeCreation { get; private set; }

	public static bool ContainersReady() { return OTContainer.AllReady(); }
	public static void RuntimeCreationMode() { runtimeCreation = true; }

	// Makes a new GameObject holding the Orthello component named by objectType (see OTObjectType).
	// Animations are data shared by sprites, so they are kept under the OT object.
	public static GameObject CreateObject(string objectType)
	{
		Type type = typeof(OT).Assembly.GetType("OT" + objectType, true);
		GameObject go = new GameObject(objectType);
		go.AddComponent(type);
		if (type == typeof(OTAnimation) && _instance != null)
			go.transform.parent = _instance.transform;
		return go;
	}

	void Awake()
	{
		_instance = this;
		_view = new OTView { camera = GetComponentInChildren<Camera>() };
		_view.Apply();
	}

	void LateUpdate() { _view.Apply(); }
}

// The 2D view: zoom is a power of two (one world unit is 2^zoom pixels), position is the world point at the screen centre.
public class OTView
{
	public Camera camera;
	float _zoom;
	Vector2 _position;

	public float zoom { get { return _zoom; } set { _zoom = value; Apply(); } }
	public Vector2 position { get { return _position; } set { _position = value; Apply(); } }

	// Visible world rectangle from its top-left corner; the height is negative since y grows upward.
	public Rect worldRect
	{
		get
		{
			float scale = Mathf.Pow(2, _zoom), w = Screen.width / scale, h = Screen.height / scale;
			return new Rect(_position.x - w / 2, _position.y + h / 2, w, -h);
		}
	}

	public void Apply()
	{
		if (camera == null) return;
		camera.orthographic = true;
		camera.orthographicSize = Screen.height / 2f / Mathf.Pow(2, _zoom);
		camera.transform.position = new Vector3(_position.x, _position.y, camera.transform.position.z);
	}
}

public static class OTObjectType
{
	public const string Sprite = "Sprite";
	public const string AnimatingSprite = "AnimatingSprite";
	public const string Animation = "Animation";
	public const string SpriteBatch = "SpriteBatch";
}
