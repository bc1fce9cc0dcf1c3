/*
 * Keeps one music player alive across scene loads, starting the next song whenever the AudioSource
 * goes quiet.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	public AudioClip[] songs;
	public int currentSong;
	
	private static MusicManager instance = null;
	
	/// <summary>
	/// The first instance wins; any later copy destroys its own GameObject.
	/// </summary>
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
		if(!this.GetComponent<AudioSource>().isPlaying){
			// Wraps an out-of-range index, e.g. currentSong 5 with 3 songs gives 2.
			currentSong = currentSong % songs.Length;
			this.GetComponent<AudioSource>().clip = songs[currentSong];
			this.GetComponent<AudioSource>().Play();
		}
	}
	
	void OnDestroy() {
		if(instance == this){
			instance = null;
		}
	}
	
	public void pauseMusic(){
		this.gameObject.GetComponent<AudioSource>().enabled=false;
	}
	
	public void resumeMusic(){
		this.gameObject.GetComponent<AudioSource>().enabled=true;
	}
	
	public void changeMusic(){
		GetComponent<AudioSource>().Stop();
		// With 3 songs, index 2 wraps to 0.
		if(currentSong<songs.Length-1){
			currentSong++;
		}else{
			currentSong = 0;
		}
		this.GetComponent<AudioSource>().clip = songs[currentSong];
		this.GetComponent<AudioSource>().Play();
	}
	
	
	
}
