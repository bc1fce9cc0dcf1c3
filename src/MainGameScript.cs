using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Tracks horse health on a 0-100 scale, mirrors it into a 0-1 slider and a rounded percent label,
/// and shows an interstitial every differenceInTime seconds.
/// </summary>
public class MainGameScript : MonoBehaviour {
    public float differenceInTime;
    private float previousTime;
	private float timeSpent;
	private float horseHealth;
    public GameObject mainAnimal;
	private int score;
	public Slider healthBar;
	public Text healthText;
	public Text scoreText;
	private bool hideIndicator;

	// Use this for initialization
	void Start () {
		previousTime = 0;	
		timeSpent = 0;
		score = 0;		
		horseHealth = 100;
		healthBar.value=1;
		healthText.text = Mathf.RoundToInt(horseHealth) + "%";	
		scoreText.text = "Score: " + score;
	}

	// Update is called once per frame
	void Update () {
       float currentTime = Time.time;

        // previousTime starts at 0, so the first ad fires once Time.time reaches differenceInTime;
        // the check uses scaled time, so it pauses while Time.timeScale is 0.
        if ((currentTime - previousTime) >= differenceInTime)
        {
            previousTime = currentTime;
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();

        }
	}
    
	/// <summary>
	/// Decreases the horse health.
	/// </summary>
    public void decreaseHorseHealth()
    {
        // Game over triggers at 2, not 0, so the label can still read 2% when the horse dies.
        if (horseHealth > 2)
        {		
            // Each call drains 0.02 points; 50 calls drain one percent, for example 100 to 99.
            horseHealth -= 0.02f;
			healthBar.value = (horseHealth/100);
			healthText.text = Mathf.RoundToInt(horseHealth) + "%";	
		}
        else if (GameObject.Find("CNControlCamera") != null)
        {            
			// Runs once: later calls no longer find the camera hidden here.
			mainAnimal.GetComponent<Animator>().CrossFade("dead_state", 0);
            GameObject.Find("CNControlCamera").SetActive(false);
            StartCoroutine(showGameover());
        }
    }

	/// <summary>
	/// Shows the gameover.
	/// </summary>
	/// <returns>The gameover.</returns>
	IEnumerator showGameover(){
		// Scaled wait of 0.9 seconds gives the dead_state animation time to show before the horse
		// is hidden.
		yield return new WaitForSeconds(0.9f);
        GameObject.Find("UIManager").GetComponent<MainGameUIManager>().gameOverScore.text = "YOUR SCORE: " + score;
        mainAnimal.gameObject.SetActive(false);
        GameObject.Find("UIManager").GetComponent<MainGameUIManager>().gameOverClicked();		
	}

	/// <summary>
	/// Increases the horse health.
	/// </summary>
	public void increaseHorseHealth(){
		if(horseHealth<100){
			// May overshoot 100 by up to 0.0125, for example 99.99 becomes 100.0025, which still
			// rounds to 100%.
			horseHealth += 0.0125f;
			healthBar.value = (horseHealth/100);
			healthText.text = Mathf.RoundToInt(horseHealth) + "%";	
		}
	}

	/// <summary>
	/// Increases the score.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void increaseScore(int amount){
		score += amount;
		scoreText.text = "Score: " + score;
	}
}
