/// <summary>
/// Pairs a shared OTAnimation with one frameset name plus loop and direction flags, and Play
/// switches a sprite to that frameset with them. Clone copies all four settings into a new wrapper
/// that still refers to the same animation.
/// </summary>
public class AnimationPlus
{
	public AnimationPlus()
	{
	}

	#region Public properties

	public OTAnimation Animation { get; set; }

	public string FramesetName { get; set; }

	public bool IsLooping { get; set; }

	public bool IsBackward { get; set; }

	#endregion

	#region Public methods

	public OTAnimationFrameset Frameset
	{
		get { return Animation.GetFrameset(FramesetName); }
	}

	public void Play(OTAnimatingSprite animatingSprite)
	{
		// The sprite's animation is replaced before playback starts, so one sprite can move
		// between animation types.
		animatingSprite.animation = Animation;
		animatingSprite.looping = IsLooping;
		if (IsBackward)
			animatingSprite.PlayBackward(FramesetName);
		else
			animatingSprite.Play(FramesetName);
	}

	public AnimationPlus Clone()
	{
		return new AnimationPlus
		{
			Animation = Animation,
			FramesetName = FramesetName,
			IsLooping = IsLooping,
			IsBackward = IsBackward
		};
	}

	#endregion
}
