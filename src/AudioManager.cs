using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One manager per scene name. Clips are registered with LoadFxClip and only loaded from
/// Resources/Audio by LoadAndUnload, which also drops every clip not registered again since its
/// previous call.
/// </summary>
public class AudioManager {
	private const string AUDIO_PATH = "Audio/";

	private static readonly Dictionary<string, AudioManager> _managers = new Dictionary<string, AudioManager>();

	private readonly Dictionary<string, Box<AudioClip>> _clips = new Dictionary<string, Box<AudioClip>>();
	private readonly HashSet<string> _registered = new HashSet<string>();

	public static AudioManager Get(string name) {
		AudioManager manager;
		if (!_managers.TryGetValue(name, out manager)) {
			manager = new AudioManager();
			_managers[name] = manager;
		}
		return manager;
	}

	public Box<AudioClip> LoadFxClip(string name) {
		Box<AudioClip> box;
		if (!_clips.TryGetValue(name, out box)) {
			box = new Box<AudioClip>();
			_clips[name] = box;
		}
		_registered.Add(name);
		return box;
	}

	public void LoadAndUnload() {
		foreach (string name in _clips.Keys.ToList()) {
			Box<AudioClip> box = _clips[name];
			if (!_registered.Contains(name)) {
				box.Value = null;
				_clips.Remove(name);
			} else if (box.Value == null) {
				box.Value = Resources.Load(AUDIO_PATH + name, typeof(AudioClip)) as AudioClip;
			}
		}
		_registered.Clear();
	}
}
