/*
 * Handles the in-game buttons for jumping, pausing, resuming, replaying, returning to the menu and
 * showing game over. Each handler finds the scene objects named "SoundManager" and
 * "AdsInappManager" by name on every call, so both must exist in the scene. Pausing sets
 * Time.timeScale to 0, and every other exit path sets it back to 1 because that value carries over
 * into the next loaded scene. gameOverScore is filled in by MainGameScript.showGameover just
 * before it calls gameOverClicked.
 */
using UnityEngine;

public class MainGameUIManager : MonoBehaviour {
    public AudioClip jumpSound,slowRunSound,clickSound;
    public GameObject mainAnimal;
    public UnityEngine.UI.Image pauseCanvas;
    public Camera joystickCamera;
    public UnityEngine.UI.Image gameOverCanvas;
    public UnityEngine.UI.Text gameOverScore;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Jumps the horse.
    /// </summary>
    public void jumpHorse()
    {
        // The jump variant follows the Animator's current state on layer 0. In any other state,
        // such as mid-jump, no crossfade happens, but the jump sound below still plays. A
        // crossfade time of 0 switches states at once.
        if(mainAnimal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_sta"))
        {
            mainAnimal.GetComponent<Animator>().CrossFade("jump",0);
        }
        else if (mainAnimal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Slow_Walk"))
        {
            mainAnimal.GetComponent<Animator>().CrossFade("jump_slow",0);
        }
        else if (mainAnimal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("fast_walk"))
        {
            mainAnimal.GetComponent<Animator>().CrossFade("jump_fast",0);
        }
        // The jump clip is played without looping, then slowRunSound is left as the SoundManager's
        // clip for its next play.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = jumpSound;
        GameObject.Find("SoundManager").GetComponent<AudioSource>().loop = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = slowRunSound;
    }
    
    public void pauseClicked()
    {
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
        GameObject.Find("SoundManager").GetComponent<AudioSource>().loop = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

        joystickCamera.gameObject.SetActive(false);
        pauseCanvas.gameObject.SetActive(true);
        // With timeScale at 0, Time.time stops advancing. That also holds back MainGameScript's
        // timed interstitial until resume.
        Time.timeScale = 0;
    }

    public void resumeClicked()
    {
        // This plays whatever clip soundToPlay still holds, which is clickSound after
        // pauseClicked.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Time.timeScale = 1;
        pauseCanvas.gameObject.SetActive(false);
        joystickCamera.gameObject.SetActive(true);
    }

    public void replayClicked()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Time.timeScale = 1;
        // Index 1 is the game scene and index 0 the menu in the build's scene list. timeScale is
        // reset first so the new scene does not start frozen.
        Application.LoadLevel(1);
    }

    public void mainMenuClickec()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    public void gameOverClicked()
    {
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showChartboostInterstitial();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().loadChartboostInterstitial();
        GameObject.Find("SoundManager").GetComponent<AudioSource>().loop =false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        // Unlike pauseClicked, this only selects clickSound and does not play it.
        Time.timeScale = 1;
        gameOverCanvas.gameObject.SetActive(true);
    }
}
