/*
 * On Start, stores one ObstacleObject2 built from fixed values in a list and prints its y value,
 * 1.2.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestClassCreator : MonoBehaviour 
{
	public List<ObstacleObject2> SavedObstaclesPositionsList2 = new List<ObstacleObject2>();
	
	// Use this for initialization
	void Start () 
	{
		ObstacleObject2 testObj = new ObstacleObject2(3.2f, 2.4f, 1.2f, 2);
		SavedObstaclesPositionsList2.Add(testObj);
		print(SavedObstaclesPositionsList2[0].obsY);
	}
}
