/*
 * Fades text and sprites by lowering their alpha by a fixed step every frame. Once the first text
 * is nearly transparent, it destroys the chosen object, or its own object if none is set.
 */
using UnityEngine;
using System.Collections;

public class FadeGameObjectAlpha : MonoBehaviour {
	
	public tk2dTextMesh text;
	public tk2dTextMesh text2;
	public tk2dSprite[] sprites;
	public GameObject goToDestroy;
	
	/// <summary>
	/// This is subtracted per frame, not scaled by time, so at 0.2 a fully opaque text falls below
	/// the 0.025 cut-off after five frames.
	/// </summary>
	public float alphaDecreaseSpeed = 0.2f;
	public bool fadeAtStart = true;

	// Use this for initialization
	void Start () {
		if(fadeAtStart){
			StartCoroutine("FadeAlphaThenDestroy");
		}
	
	}
	
	IEnumerator FadeAlphaThenDestroy(){
		while(true){
			text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - alphaDecreaseSpeed);
			text.Commit();
			if(text2){
				text2.color = new Color(text2.color.r, text2.color.g, text2.color.b, text2.color.a - alphaDecreaseSpeed);
				text2.Commit();
			}
			if(sprites.Length > 0){
			for(int i = 0; i < sprites.Length; i++){
				sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, sprites[i].color.a - alphaDecreaseSpeed);
				}
			}
			yield return null;
			if(text.color.a < 0.025){
				if(goToDestroy){
					Destroy(goToDestroy);
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
}
