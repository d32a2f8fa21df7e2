using UnityEngine;

/// <summary>
/// A drawn bomb. An invisible bomb's body (obj) is hidden unless setAlpha showed it see-through.
/// </summary>
public class BombUI : UnitUI
{
	public Vector3 directJump;
	public bool isJumping;
	public GameObject obj;
	public Bomb mBomb;
	public int imgId;
	private float alpha = 1f;

	public void setAvatar(int imgId)
	{
		this.imgId = imgId;
	}

	public void init(Bomb bomb)
	{
		mBomb = bomb;
		mExplosive = false;
	}

	public bool isExplosive()
	{
		return mExplosive;
	}

	public override void setAlpha(float alpha)
	{
		this.alpha = alpha;
	}

	/// <summary>
	/// Flies in from (x, y) squares back to where it lies.
	/// </summary>
	public void firstJump(int x, int y)
	{
		directJump = new Vector3(x, y);
		Vector3 to = transform.position;
		transform.position = to - new Vector3(x * BoomConfig.squareEdge, -y * BoomConfig.squareEdge);
		jumpTo(to);
	}

	public void jumpTo(Vector3 to)
	{
		GGJump jump = GetComponent<GGJump>();
		if (jump == null)
		{
			jump = gameObject.AddComponent<GGJump>();
		}
		isJumping = true;
		jump.jump(transform.position, to, GGJump.TYPE_NONE, 0.5f, 0.3f);
	}

	void Update()
	{
		if (isJumping)
		{
			GGJump jump = GetComponent<GGJump>();
			isJumping = jump != null && !jump.isDone;
		}
		if (obj != null)
		{
			bool show = !invisible || alpha < 1f;
			if (obj.activeSelf != show)
			{
				obj.SetActive(show);
			}
		}
	}

	public override void poolObject()
	{
		base.poolObject();
		mBomb = null;
		isJumping = false;
		alpha = 1f;
		directJump = Vector3.zero;
	}
}
