/*
 * Keeps one SoundManager across scene loads that plays whatever clip callers place in soundToPlay.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioClip soundToPlay;
	
	private static SoundManager instance = null;
	
	void Awake () {
		if(instance != null) {
			Destroy(this.gameObject);
		} else {
			instance = this;
		}
	}
	
	// Use this for initialization
	void Start () {
	DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy() {
		if(instance == this){
			instance = null;
		}
	}
	
	/// <summary>
	/// soundToPlay is read at call time, so callers set it first.
	/// </summary>
	public void playSound(){
		this.GetComponent<AudioSource>().clip = soundToPlay;
		this.GetComponent<AudioSource>().Play();
	}
}
