// Stand-in for Orthello's OTObject, written for this project from the way the game calls it.
using UnityEngine;

// Base of every Orthello object: a 2D position in world units on its transform, size as localScale,
// depth as z (lower is nearer), rotation in degrees about z, and visibility.
public class OTObject : MonoBehaviour
{
	public delegate void ObjectDelegate(OTObject owner);

	Vector2 _size = Vector2.one;
	float _rotation;
	int _depth;

	public bool visible = true;

	public Vector2 position
	{
		get { return transform.position; }
		set { transform.position = new Vector3(value.x, value.y, _depth); }
	}

	public Vector2 size
	{
		get { return _size; }
		set { _size = value; transform.localScale = new Vector3(value.x, value.y, 1); }
	}

	public float rotation
	{
		get { return _rotation; }
		set { _rotation = value; transform.localEulerAngles = new Vector3(0, 0, value); }
	}

	public int depth
	{
		get { return _depth; }
		set { _depth = value; Vector3 p = transform.position; transform.position = new Vector3(p.x, p.y, value); }
	}
}
