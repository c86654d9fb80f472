/*
 * A pointer as handlers see it: click test, position and movements.
 */
using UnityEngine;

public interface IInput
{
	bool IsConsideredClick();
	Vector2 GetPosition();
	Vector2 DeltaMovement();
	Vector2 GlobalMovement();
}
