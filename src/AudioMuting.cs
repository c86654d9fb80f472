/*
 * Applies saved mute choices at Start to every AudioSource found in the scene. A value of 0 mutes
 * and any other value unmutes, and sound effects and music are set separately.
 */
using UnityEngine;

public class AudioMuting : MonoBehaviour {
	
	public AudioSource[] sources;
	public AudioSource music;
	
	void Start(){
		sources = Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		// GetInt returns 0 for a missing key, so with nothing saved both effects and music start
		// muted.
		MuteAllSfx(PlayerPrefs.GetInt("sfx"));
		MuteMusic(PlayerPrefs.GetInt("music"));
	}
	
	public void MuteAllSfx(int ppInt){
		foreach (AudioSource source in sources) {
			// Anything that is the music reference or is named "music" is left out, so the music
			// track keeps its own setting.
			if(source != music && source.name != "music"){
				if(ppInt == 0){
					source.mute = true;
				} else {
					source.mute = false;
				}
			}
		}
	}
	
	public void MuteMusic(int ppInt){
		if(music){
			if(ppInt == 0){
				music.mute = true;
			} else {
				music.mute = false;
			}
		}
	}
}
