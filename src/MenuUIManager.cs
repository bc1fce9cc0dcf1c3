/*
 * Handles the main menu buttons. Each button plays clickSound once, without looping, through the
 * "SoundManager" object. It then either loads scene 1 or asks the "AdsInappManager" object to show
 * its more-apps or rate-us screen.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour {
    public AudioClip clickSound;

    public void playClicked()
    {
        GameObject.Find("SoundManager").GetComponent<AudioSource>().loop = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // The click sound is requested first, so whether it is heard depends on SoundManager
        // surviving the scene load.
        Application.LoadLevel(1);
    }

    public void moreAppsClicked()
    {
        GameObject.Find("SoundManager").GetComponent<AudioSource>().loop = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
    }

    public void rateUsClicked()
    {
        GameObject.Find("SoundManager").GetComponent<AudioSource>().loop = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showRateUs();
    }

}
