using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Places a fixed pool of background images ahead of the player and moves the one furthest behind
/// to the front.
/// </summary>
public class BackgroundManager : MonoBehaviour {

	public Transform prefab;
	public Transform parentOfBgImages;
	public Transform player;
	public int numberOfImages;
	
	public int bgDepth;
	float recycleOffset;
	
	//Max Gap is actually relative to the size of the BG Image, not a constant for the gap, so no Max Size concept
	public Vector3 minGap, maxGap;
	public float minY, maxY;
	public float minSize, maxSize;

	public float bgHeight;
	
	private Vector3 nextPosition;
	private Queue<Transform> objectQueue;

	private int bgIndex;

	// Use this for initialization
	void Start () {		
		bgIndex = 0;


		objectQueue = new Queue<Transform>(numberOfImages);
		for (int i = 0; i < numberOfImages; i++) {
			objectQueue.Enqueue((Transform)Instantiate(prefab, new Vector3 (0, 0,-100)
			                                  , Quaternion.identity));
		}

		nextPosition = new Vector3(Random.Range(-120, -110), bgHeight, bgDepth);

		recycleOffset = 50;
		// Each pass parents the queue's head, then Recycle places it and moves it to the back, so
		// every image is placed once.
		for (int i = 0; i < numberOfImages; i++) {
			Transform obj = objectQueue.Peek();
			obj.transform.parent = parentOfBgImages;
			Recycle();
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (objectQueue.Peek() != null) {
			// Recycles once the oldest image is 50 units behind the player, at most one per frame.
			if (objectQueue.Peek().transform.position.x + recycleOffset < player.position.x) {
				Recycle();
			}
		}
	}
	
	private void Recycle() {
		//nextposition is literally where the next BG should be placed
		//	tho it doesnt account for the length of the BG
		
		//scale is a uniform value
		float scale = Random.Range(minSize, maxSize);
		Vector3 newScale = new Vector3(scale, scale, 1);
		
		Vector3 newPosition = nextPosition;
		
		//position = nextposition plus half of the length of the next BG
		//also sets the Ys to the center of the BG
		newPosition.x += scale * 0.5f;
		newPosition.y += scale * 0.5f;
					
		if (newPosition.y < minY) {
			// Out-of-range heights are pulled back by maxGap.y inside the limit instead of being
			// clamped to it.
			newPosition.y = minY + maxGap.y;
		}
		else if (newPosition.y > maxY) {
			newPosition.y = maxY - maxGap.y;
		}
		
		//should be the BG that's first in the queue, will end up last after enqueued
		Transform platform = objectQueue.Dequeue();
		
		platform.localScale = newScale;
		platform.localPosition = newPosition;
		objectQueue.Enqueue(platform);

		if (bgIndex < numberOfImages - 1) bgIndex++;
		else bgIndex = 0;
		
		//nextPosition becomes where the next platform should be - changes to be relative to each platform
		nextPosition += new Vector3(Random.Range(minGap.x, maxGap.x) + newScale.x,
		                            Random.Range(minGap.y, maxGap.y), 
		                            0);
	}
}
