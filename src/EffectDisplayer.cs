/*
 * Drives one Orthello animating sprite that plays effect animations over a tile. The constructor
 * creates the sprite under the effect container, parked on the blank tile's first frame. Reset
 * binds it to a tile displayer: it sets position, rotation, tint and that tile type's animation
 * set. PlayAnimation starts one name and queues the rest, and the finish callback plays the queued
 * names in turn. A null name ends the sequence, reporting to the tile displayer or recycling the
 * sprite if none is bound.
 */
using UnityEngine;

/// <summary>
/// Displays a tile's effect, like the destroy animation.
/// </summary>
public class EffectDisplayer
{
	#region Private variables

	private GameObject _animatingSpriteObject;
	private OTAnimatingSprite _animatingSprite;

	private AnimationPlusSet _animationSet;

	/// <summary>
	/// Queued names after the one playing now; the index points at the next name OnAnimationFinish
	/// will take from the buffer.
	/// </summary>
	private BetterList<string> _animationNamesQueue;
	private int _animationsNamesQueueIndex;

	private TileDisplayer _tileDisplayer;
	private int _layer;

	#endregion

	#region Constructor

	public EffectDisplayer(DisplayerType displayerType)
	{
		DisplayerType = displayerType;
		_animationNamesQueue = new BetterList<string>();
		_animationNamesQueue.Add(null);
		_animationNamesQueue.Clear();

		Initialize();
	}

	#endregion

	#region Public properties

	public DisplayerType DisplayerType { get; private set; }

	#endregion

	#region Public methods

	public void Reset(TileDisplayer tileDisplayer, int layer)
	{
		_tileDisplayer = tileDisplayer;
		_layer = layer;

		// move animating sprite into position
		int row = tileDisplayer.Row;
		int column = tileDisplayer.Column;
		// Rows grow downward as negative y. Example: row 2, column 3 gives offset + (192, -128)
		// with 64-unit tiles.
		_animatingSprite.position = tileDisplayer.LevelPlayer.TileAreaOffset + new Vector2(column * Game.TileWidth, -row * Game.TileHeight);
		// Each layer gets its own depth, e.g. layer 0 is -9 and layer 2 is -11.
		_animatingSprite.depth = -(9 + layer);

		// Up, and any other direction not listed, uses rotation 0.
		switch (tileDisplayer.Tile.TileData.Direction)
		{
			case TileDirection.Left:
				_animatingSprite.rotation = 90;
				break;
			case TileDirection.Down:
				_animatingSprite.rotation = 180;
				break;
			case TileDirection.Right:
				_animatingSprite.rotation = 270;
				break;
			default:
				_animatingSprite.rotation = 0;
				break;
		}

		// update color if necessary
		if (DisplayerType == DisplayerType.Coloured)
			_animatingSprite.tintColor = ColorUtil.GetColor(tileDisplayer.Tile.TileData.Color);

		_animationSet = OrthelloManager.Instance.TileAnimations[tileDisplayer.Tile.TileData.Type];
	}

	public void Recycle()
	{
		_animationNamesQueue.Clear();
		_animationsNamesQueueIndex = 0;

		if (_animatingSprite.isPlaying)
			_animatingSprite.Stop();
		_animatingSprite.frameIndex = OrthelloManager.Instance.TileAnimations[TileType.Blank].Default.Frameset.startFrame;
		_animatingSpriteObject.active = false;
	}

	public void PlayAnimation(string animationName)
	{
		_animationNamesQueue.Clear();
		_animationsNamesQueueIndex = 0;
		
		DoPlayAnimation(animationName);
	}

	public void PlayAnimation(params string[] animationNames)
	{
		_animationNamesQueue.Clear();
		_animationsNamesQueueIndex = 0;
		// Throws on an empty array. The first name plays now and the rest, including a trailing
		// null, are queued in order.
		for (int i = 1; i < animationNames.Length; i++)
			_animationNamesQueue.Add(animationNames[i]);
		
		DoPlayAnimation(animationNames[0]);
	}

	#endregion

	#region Private methods

	private void DoPlayAnimation(string animationName)
	{
		// Null works as an end marker: it hands control back instead of playing anything.
		if (animationName == null)
		{
			if (_tileDisplayer == null)
			{
				Recycle();
			}
			else
			{
				_tileDisplayer.EffectAnimationDone(this, _layer);
			}
			return;
		}

		// enable sprite
		if (!_animatingSpriteObject.active)
			_animatingSpriteObject.active = true;
		if (!_animatingSprite.enabled)
			_animatingSprite.enabled = true;

		// play specified animation
		AnimationPlus animation = _animationSet[animationName];
		animation.Play(_animatingSprite);
	}

	private void OnAnimationFinish(OTObject owner)
	{
		// if there are queued animations, play them
		if (_animationsNamesQueueIndex < _animationNamesQueue.size)
		{
			DoPlayAnimation(_animationNamesQueue.buffer[_animationsNamesQueueIndex++]);
		}
		else // otherwise, disable the sprite
		{
			// With nothing queued, the sprite is disabled but its GameObject stays active.
			_animatingSprite.enabled = false;
		}
	}

	private void Initialize()
	{
		_animatingSpriteObject = OT.CreateObject(OTObjectType.AnimatingSprite);
		_animatingSpriteObject.name += " (EffectSprite)";
		_animatingSpriteObject.transform.parent = OrthelloManager.Instance.EffectContainer.transform;

		_animatingSprite = _animatingSpriteObject.GetComponent<OTAnimatingSprite>();
		_animatingSprite.spriteContainer = OrthelloManager.Instance.DefaultContainer;
		_animatingSprite.frameIndex = OrthelloManager.Instance.TileAnimations[TileType.Blank].Default.Frameset.startFrame;
		_animatingSprite.size = Game.TileSize;
		_animatingSprite.onAnimationFinish = OnAnimationFinish;
		// Coloured displayers need the tint material for the tintColor set in Reset to show.
		_animatingSprite.materialReference = (DisplayerType == DisplayerType.Coloured) ? "tint" : "transparent";

		_animationSet = OrthelloManager.Instance.TileAnimations[TileType.Blank];
		// No tile displayer is bound yet. When "default" finishes, the queued null reaches
		// DoPlayAnimation, which calls Recycle and deactivates the new sprite.
		PlayAnimation("default", null);
	}

	#endregion
}
