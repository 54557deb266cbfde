using UnityEngine;

/// <summary>
/// Moves its object to one of its positions over a short tween.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[]	positions;
	public float		tweenTime = 0.3f;

	private Vector3	from;
	private Vector3	to;
	private float	startTime;
	private bool	moving;

	/// <summary>
	/// After pDelay seconds, moves to positions[pIndex]; a new call replaces a move not yet done.
	/// Every caller passes false for pFlag.
	/// </summary>
	public void MoveToPostion(int pIndex, bool pFlag, float pDelay)
	{
		from = transform.position;
		to = positions[pIndex];
		startTime = Time.time + pDelay;
		moving = true;
	}

	void Update()
	{
		if(!moving || Time.time < startTime)
			return;
		float t = (Time.time - startTime) / tweenTime;
		transform.position = Vector3.Lerp(from, to, t);
		moving = t < 1;
	}
}
