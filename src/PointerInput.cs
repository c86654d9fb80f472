using UnityEngine;

/// <summary>
/// One touch, in screen pixels: where it was pressed, where it was last frame and where it is now.
/// </summary>
public class PointerInput : IInput
{
	public const float clickDistance = 20f;

	private Vector3 pressPosition;
	private Vector3 previousPosition;
	private Vector3 currentPosition;

	public PointerInput(Vector3 position)
	{
		pressPosition = position;
		previousPosition = position;
		currentPosition = position;
	}

	public void MoveTo(Vector3 position)
	{
		previousPosition = currentPosition;
		currentPosition = position;
	}

	public bool IsConsideredClick()
	{
		return GlobalMovement().magnitude <= clickDistance;
	}

	public Vector2 GetPosition()
	{
		return new Vector2(currentPosition.x, currentPosition.y);
	}

	public Vector2 DeltaMovement()
	{
		return new Vector2(currentPosition.x - previousPosition.x, currentPosition.y - previousPosition.y);
	}

	public Vector2 GlobalMovement()
	{
		return new Vector2(currentPosition.x - pressPosition.x, currentPosition.y - pressPosition.y);
	}
}
