using UnityEngine;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows an ad each time the menu scene starts, then loads the next one.
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
