using UnityEngine;
using System.Collections;

public class BalloonPop : MonoBehaviour
{
	/// <summary>
	/// Shows the balloon, plays its pop animation and sound, and hides it once the animation is
	/// over. Only the renderer is hidden, so the balloon can pop again.
	/// </summary>
	public IEnumerator PopNow()
	{
		renderer.enabled = true;
		animation.Play();
		audio.Play();

		yield return new WaitForSeconds(animation.clip.length);

		renderer.enabled = false;
	}
}
