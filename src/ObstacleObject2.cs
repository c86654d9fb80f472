/*
 * Plain data holder for one obstacle: two x values, a y value and an integer type, with a debug
 * method that logs all four.
 */
using UnityEngine;

public class ObstacleObject2  {

	public float obsY;
	public float obsXa;
	public float obsXb;
	public int obsType;


	public ObstacleObject2(float obsXa,float obsXb, float obsY, int obsType)
	{
		this.obsXa = obsXa;
		this.obsXb = obsXb;
		this.obsY = obsY;
		this.obsType = obsType;
	}

	public void PrintObstacleObject2()
	{
		Debug.Log("     xa: " + obsXa + "     xb: " + obsXb + "     y: " + obsY + "      type: " + obsType);
	}
}
