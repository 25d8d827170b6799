// Stand-in for NGUI's NGUITools, written for this project from the way the game calls it.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSoundSource;

	// "Root/Parent/Child" path of an object, for log messages.
	public static string GetHierarchy(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	// Default object name for a component type: UIPanel gives "Panel".
	public static string GetName<T>() where T : Component
	{
		string name = typeof(T).Name;
		return name.StartsWith("UI") ? name.Substring(2) : name;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// UI sounds play through one AudioSource on a hidden object that survives scene loads.
	public static void PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null) return;
		if (mSoundSource == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			mSoundSource = go.AddComponent<AudioSource>();
		}
		mSoundSource.clip = clip;
		mSoundSource.volume = volume;
		mSoundSource.pitch = pitch;
		mSoundSource.Play();
	}
}
