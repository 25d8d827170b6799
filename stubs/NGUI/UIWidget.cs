// Stand-in for NGUI's UIWidget, written for this project from the way the game calls it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth;

	// Set whenever something drawn changes; the owning UIPanel then rebuilds the geometry.
	public bool mChanged = true;

	BetterList<Vector3> mVerts;
	BetterList<Vector2> mUVs;
	BetterList<Color> mCols;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; mChanged = true; } }
	}

	// Geometry of the last rebuild, in widget space (one unit = the transform's scale).
	public BetterList<Vector3> verts { get { return mVerts; } }
	public BetterList<Vector2> uvs { get { return mUVs; } }
	public BetterList<Color> cols { get { return mCols; } }

	protected virtual void OnEnable() { mChanged = true; }

	public void UpdateGeometry()
	{
		if (mVerts == null)
		{
			mVerts = new BetterList<Vector3>();
			mUVs = new BetterList<Vector2>();
			mCols = new BetterList<Color>();
		}
		mVerts.Clear();
		mUVs.Clear();
		mCols.Clear();
		OnFill(mVerts, mUVs, mCols);
		mChanged = false;
	}

	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) { }

	// One unit quad placed around the pivot, corners in top-right, bottom-right, bottom-left,
	// top-left order.
	protected void FillQuad(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		int p = (int)mPivot;
		float left = -(p % 3) * 0.5f, top = (p / 3) * 0.5f;
		verts.Add(new Vector3(left + 1f, top, 0f));
		verts.Add(new Vector3(left + 1f, top - 1f, 0f));
		verts.Add(new Vector3(left, top - 1f, 0f));
		verts.Add(new Vector3(left, top, 0f));
		uvs.Add(new Vector2(1f, 1f));
		uvs.Add(new Vector2(1f, 0f));
		uvs.Add(new Vector2(0f, 0f));
		uvs.Add(new Vector2(0f, 1f));
		for (int i = 0; i < 4; i++) cols.Add(mColor);
	}
}
