/*
 * Cycles a tk2dSprite through the listed sprite names in a loop, one every delayBetweenFrames
 * seconds, while shouldBeAnimating stays set.
 */
using UnityEngine;
using System.Collections;

public class CycleSpriteAnimation : MonoBehaviour
{
	public string[] spriteNames;
	public float delayBetweenFrames = 0.1f;

	[HideInInspector]
	public bool shouldBeAnimating;

	public IEnumerator CycleAnimations()
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		int frame = 0;

		while (shouldBeAnimating && spriteNames.Length > 0)
		{
			sprite.spriteId = sprite.GetSpriteIdByName(spriteNames[frame]);
			// The index wraps around: with three names, frame runs 0, 1, 2, 0.
			frame = (frame + 1) % spriteNames.Length;
			yield return new WaitForSeconds(delayBetweenFrames);
		}
	}
}
