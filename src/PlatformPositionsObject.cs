/*
 * Holds one platform's left x, right x and top y, as FloorManager records them.
 */
using UnityEngine;

public class PlatformPositionsObject{

	public float pfXa, pfXb, pfY;
	
	public PlatformPositionsObject(float pfXa, float pfXb, float pfY) {
		this.pfXa = pfXa;
		this.pfXb = pfXb;
		this.pfY = pfY;
	}
	
	public void PrintPlatformPositionsObject () {
	}
}
