using UnityEngine;

/// <summary>
/// Moves its object from one point to another over a time (an arc of the given height).
/// </summary>
public class GGJump : MonoBehaviour
{
	public const int TYPE_NONE = 0;

	public bool isDone = true;
	private Vector3 from;
	private Vector3 to;
	private float height;
	private float duration;
	private float elapsed;

	/// <summary>
	/// from = Vector3.zero means from where the object is.
	/// </summary>
	public void jump(Vector3 from, Vector3 to, int type, float height, float duration)
	{
		this.from = from == Vector3.zero ? transform.position : from;
		this.to = to;
		this.height = height;
		this.duration = duration;
		elapsed = 0f;
		isDone = false;
		if (duration <= 0f)
		{
			finish();
		}
	}

	void Update()
	{
		if (isDone)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / duration);
		transform.position = Vector3.Lerp(from, to, t) + new Vector3(0f, height * 4f * t * (1f - t));
		if (t >= 1f)
		{
			finish();
		}
	}

	void finish()
	{
		transform.position = to;
		isDone = true;
	}
}
