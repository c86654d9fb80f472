// Stand-in for the Dallenex SDK's sprite sizing component (renderer not rebuilt): scales the object to worldSizeX wide, the sprite being 1 unit wide.
using UnityEngine;

public class GeekSpriteWorldSizing : MonoBehaviour
{
	public float worldSizeX = 1;

	public void Rescale()
	{
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(worldSizeX, scale.y, scale.z);
	}
}
