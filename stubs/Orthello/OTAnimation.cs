// Stand-in for Orthello's OTAnimation and OTAnimationFrameset, written for this project from the way the game calls them.
using UnityEngine;

// Named framesets that animating sprites play.
public class OTAnimation : MonoBehaviour
{
	public OTAnimationFrameset[] framesets = new OTAnimationFrameset[0];

	public OTAnimationFrameset GetFrameset(string name)
	{
		foreach (OTAnimationFrameset fs in framesets)
			if (fs.name == name) return fs;
		return null;
	}
}

// A run of container frames from startFrame to endFrame (either way round), one pass lasting singleDuration seconds.
public class OTAnimationFrameset
{
	public string name;
	public OTContainer container;
	public int startFrame, endFrame;
	public float singleDuration;

	public int frameCount { get { return Mathf.Abs(endFrame - startFrame) + 1; } }
}
