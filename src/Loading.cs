using UnityEngine;
public class Loading : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Loads level 2 only once it has fully streamed; time resumes first.
		if(Application.GetStreamProgressForLevel(2) == 1){
			Time.timeScale=1;
			Application.LoadLevel(2);
		}
		
	}
}
