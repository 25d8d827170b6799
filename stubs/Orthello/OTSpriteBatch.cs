// Stand-in for Orthello's OTSpriteBatch, written for this project from the way the game calls it.
using System.Collections.Generic;
using UnityEngine;

// Gathers static sprites under itself to draw them as one; with deactivateSprites the gathered
// sprites' own objects are made inactive (the batch draws them: see sprites).
public class OTSpriteBatch : MonoBehaviour
{
	public bool deactivateSprites, autoCheckSprites = true, checkTintedAlpha, packTextures = true;
	readonly List<OTSprite> _sprites = new List<OTSprite>();

	public IList<OTSprite> sprites { get { return _sprites.AsReadOnly(); } }

	public void SetSprite(OTSprite sprite)
	{
		if (!_sprites.Contains(sprite))
		{
			_sprites.Add(sprite);
			sprite.transform.parent = transform;
		}
		if (deactivateSprites) sprite.gameObject.active = false;
	}

	public void RemoveSprite(OTSprite sprite, GameObject newParent)
	{
		_sprites.Remove(sprite);
		sprite.transform.parent = newParent == null ? null : newParent.transform;
		if (deactivateSprites) sprite.gameObject.active = true;
	}
}
