// Stand-in for Orthello's OTContainer (a sprite atlas), written for this project from the way the game calls it.
using System.Collections.Generic;
using UnityEngine;

// Reads its frames from the text asset at frameListPath (Resources.Load): "name width height" a line.
public class OTContainer : MonoBehaviour
{
	public struct Frame
	{
		public int index;
		public string name;
		public Vector2 size;
	}

	static readonly List<OTContainer> _containers = new List<OTContainer>();

	public string frameListPath;
	List<Frame> _frames;
	readonly Dictionary<string, int> _byName = new Dictionary<string, int>();
	bool _reported;

	public static bool AllReady()
	{
		_containers.RemoveAll(c => c == null);
		return _containers.TrueForAll(c => c.isReady);
	}

	public bool isReady { get { return Load(); } }
	public int frameCount { get { Load(); return _frames.Count; } }

	public Frame GetFrame(int index) { Load(); return _frames[index]; }

	public int GetFrameIndex(string name)
	{
		Load();
		int i;
		return _byName.TryGetValue(name, out i) ? i : -1;
	}

	void Awake() { _containers.Add(this); }
	void OnDestroy() { _containers.Remove(this); }

	bool Load()
	{
		if (_frames != null) return true;
		TextAsset asset = frameListPath == null ? null : Resources.Load(frameListPath) as TextAsset;
		if (asset == null)
		{
			if (!_reported) Debug.LogError("OTContainer " + name + ": no frame list at '" + frameListPath + "'");
			_reported = true;
			return false;
		}
		_frames = new List<Frame>();
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.Trim().TrimStart('\uFEFF');
			if (line.Length == 0) continue;
			// Name may hold spaces: width and height are the last two words.
			int b = line.LastIndexOf(' '), a = line.LastIndexOf(' ', b - 1);
			Frame f = new Frame { index = _frames.Count, name = line.Substring(0, a).Trim() };
			f.size = new Vector2(float.Parse(line.Substring(a + 1, b - a - 1), System.Globalization.CultureInfo.InvariantCulture),
				float.Parse(line.Substring(b + 1), System.Globalization.CultureInfo.InvariantCulture));
			_byName[f.name] = f.index;
			_frames.Add(f);
		}
		return true;
	}
}
