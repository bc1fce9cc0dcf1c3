/*
 * Reacts to the horse's trigger hitting named street objects. A match adds 5 points through the
 * MainGameScript on the main camera and renames the object. It then plays trashSound through the
 * SoundManager object, pushes the object away and resets the horse's height. Objects with any
 * other name are ignored.
 */
using UnityEngine;
public class Horse : MonoBehaviour {
	
	public AudioClip trashSound;
	public AudioClip slowRunningSound;
	
	/// <summary>
	/// Set true only inside a matched branch and cleared again in the same call, so it just carries
	/// a match from the name checks to the shared reaction below.
	/// </summary>
	private bool canCollide;
	
	
	
	// Use this for initialization
	void Start () {
		canCollide = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider col){
		
		if(col.gameObject.name=="Traffic_Lights"){
			this.canCollide=true;
			// After the rename a later trigger with this object matches no branch, so each object
			// scores and reacts only once.
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name=="Signboard2" || col.gameObject.name=="Signboard1"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Hydrant"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Drinking_Fountain"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Bin"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Bench"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Lamppost"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Phone Booth"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Bus_Stop"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Police_Car"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "Yellow_Car"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		
		} else if(col.gameObject.name == "ambulance"){
			this.canCollide=true;
			col.gameObject.name="already_collided";
			Camera.main.GetComponent<MainGameScript>().increaseScore(5);
		}
		
		// All twelve branches lead here; the reaction does not depend on which name matched.
		if(this.canCollide){
			GameObject soundManager = GameObject.Find("SoundManager");
			// Looping is switched off before playSound so the trash clip plays once rather than
			// repeating.
			soundManager.GetComponent<AudioSource>().loop = false;
			soundManager.GetComponent<SoundManager>().soundToPlay=trashSound;
			soundManager.GetComponent<SoundManager>().playSound();
			// slowRunningSound is only stored as the next clip and is not played here.
			soundManager.GetComponent<SoundManager>().soundToPlay=slowRunningSound;
			this.canCollide = false;
			// An impulse of 10.5 along the horse's forward axis; the struck object must have a
			// Rigidbody or GetComponent returns null.
			col.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10.5f, ForceMode.Impulse);
			// Only y is pinned to 0.04; x and z are kept.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.04f,gameObject.transform.position.z);
		}
		

}
}
