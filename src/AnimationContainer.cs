/*
 * Builds animations from a sprite container's frames. Only frames named prefix/Type/Frameset or
 * prefix/Type/Frameset-N are used, and each distinct Type becomes one TAnimationType key. The
 * constructor first groups matching frames into nested definitions (type, then frameset name, then
 * frame list). It then turns each type's framesets into OTAnimationFrameset objects that share one
 * new OTAnimation. Each frameset is wrapped in an AnimationPlus keyed by its name, and callers
 * read the results through the indexer or Animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class AnimationContainer<TAnimationType>
{
	public AnimationContainer(OTContainer container, string namePrefix)
	{
		Animations = new Dictionary<TAnimationType, AnimationPlusSet>();

		Dictionary<TAnimationType, AnimationDefinition> animationDefinitions = new Dictionary<TAnimationType, AnimationDefinition>();
		// Example with prefix "tiles": "tiles/Blank/default-3" gives group 1 "Blank", group 2
		// "default" and group 4 "3". "tiles/Blank/default" has no suffix, so its internal index
		// stays 0. Frameset names cannot contain '-', and namePrefix is inserted as pattern text,
		// not escaped.
		Regex regex = new Regex("^" + namePrefix + @"/([^/]+)/([^-]+)(-(\d+))?$", RegexOptions.IgnoreCase);
		for (int i = 0; i < container.frameCount; i++)
		{
			OTContainer.Frame frame = container.GetFrame(i);
			Match match = regex.Match(frame.name);
			// Frames whose names don't match are skipped. A matching type segment that names no
			// TAnimationType member makes Enum.Parse throw; the match ignores case.
			if (match.Success)
			{
				// set animation type
				TAnimationType animationType = (TAnimationType)Enum.Parse(typeof(TAnimationType), match.Groups[1].Value, true);

				// set frameset name
				string framesetName = match.Groups[2].Value;

				// set internal frame index
				int internalFrameIndex = 0;
				// Group 3 is the optional "-N" suffix and group 4 its digits; the frame's order
				// within its frameset comes from this number, not from its position in the
				// container.
				if (match.Groups[3].Success && match.Groups[4].Success)
					internalFrameIndex = int.Parse(match.Groups[4].Value);

				// if animation type definition doesn't exist yet, create it
				if (!animationDefinitions.ContainsKey(animationType))
					animationDefinitions[animationType] = new AnimationDefinition();
				AnimationDefinition ad = animationDefinitions[animationType];

				// if frameset definition doesn't exist yet, create it
				if (!ad.Framesets.ContainsKey(framesetName))
					ad.Framesets[framesetName] = new FramesetDefinition();
				FramesetDefinition fsd = ad.Framesets[framesetName];

				// add frame definition
				fsd.Frames.Add(new FrameDefinition(i, internalFrameIndex));
			}
		}

		// iterate over animation definitions
		foreach (KeyValuePair<TAnimationType, AnimationDefinition> kv1 in animationDefinitions)
		{
			TAnimationType animationType = kv1.Key;
			AnimationDefinition ad = kv1.Value;

			// create animation framesets
			OTAnimationFrameset[] animationFramesets = new OTAnimationFrameset[ad.Framesets.Count];
			// Framesets are placed in the array in dictionary enumeration order, which is also
			// their order inside the animation.
			int i = 0;
			foreach (KeyValuePair<string, FramesetDefinition> kv2 in ad.Framesets)
			{
				string framesetName = kv2.Key;
				FramesetDefinition fsd = kv2.Value;
				// The frameset covers the global frames from the lowest to the highest internal
				// index. A single-frame frameset gets singleDuration 0, a longer one 0.5.
				OTAnimationFrameset animationFrameset = new OTAnimationFrameset
				{
					container = container,
					startFrame = fsd.StartFrame,
					endFrame = fsd.EndFrame,
					name = framesetName,
					singleDuration = fsd.IsAnimation ? 0.5f : 0.0f
				};
				animationFramesets[i++] = animationFrameset;
			}

			// create animation
			OTAnimation animation = CreateAnimation(animationFramesets);
			AnimationPlusSet animationPlusSet = new AnimationPlusSet();
			foreach (OTAnimationFrameset fs in animationFramesets)
			{
				animationPlusSet[fs.name] = new AnimationPlus
				{
					Animation = animation,
					FramesetName = fs.name
				};
			}
			Animations[animationType] = animationPlusSet;
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for a type that had no matching frames.
	/// </summary>
	public AnimationPlusSet this[TAnimationType animationType]
	{
		get { return Animations[animationType]; }
	}

	public IDictionary<TAnimationType, AnimationPlusSet> Animations { get; private set; }

	#region Private methods

	private OTAnimation CreateAnimation(params OTAnimationFrameset[] animationFramesets)
	{
		OTAnimation animation = OT.CreateObject(OTObjectType.Animation).GetComponent<OTAnimation>();
		animation.framesets = animationFramesets;
		return animation;
	}

	#endregion

	#region Helper classes

	private class AnimationDefinition
	{
		public AnimationDefinition()
		{
			Framesets = new Dictionary<string, FramesetDefinition>();
		}

		public IDictionary<string, FramesetDefinition> Framesets { get; private set; }
	}

	private class FramesetDefinition
	{
		public FramesetDefinition()
		{
			Frames = new List<FrameDefinition>();
		}

		public IList<FrameDefinition> Frames { get; private set; }

		public int StartFrame
		{
			// Example: frames (global 12, internal 2), (10, 0) and (11, 1) give StartFrame 10 and
			// EndFrame 12. The list is never empty, because a definition is created only when a
			// frame is added to it; on equal internal indexes the first added wins.
			get { return Frames.OrderBy(f => f.InternalIndex).First().GlobalFrameIndex; }
		}

		public int EndFrame
		{
			get { return Frames.OrderByDescending(f => f.InternalIndex).First().GlobalFrameIndex; }
		}

		public bool IsAnimation
		{
			get { return Frames.Count > 1; }
		}
	}

	private class FrameDefinition
	{
		public FrameDefinition(int globalFrameIndex, int internalIndex)
		{
			this.GlobalFrameIndex = globalFrameIndex;
			this.InternalIndex = internalIndex;
		}

		public int GlobalFrameIndex { get; private set; }

		public int InternalIndex { get; private set; }
	}

	#endregion
}
