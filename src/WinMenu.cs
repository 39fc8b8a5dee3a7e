/*
 * Runs the end-of-level win and lose screens and, for players without the full version,
 * interstitial ads. Start looks up the LevelPrototype on the "Controler" object and the
 * AudioManager, and begins loading an ad unless the fullVersion preference is 1 or the level is
 * 36. ShowWin and ShowLose open their panels. Without the full version they also show the purchase
 * panel, hide the navigation buttons and schedule ShowInterstitial, which brings the buttons back.
 * The button handlers play a click and then destroy the controller, restart the level through the
 * briefing menu, or advance to the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using GoogleMobileAds.Api;

public class WinMenu : MonoBehaviour {
	public bool win;
	AudioManager audioManager;
	GameObject obj;
	LevelPrototype controller;
	public GameObject loseUI;
	public GameObject IAPInterface;
	public GameObject winUI;   
	public GameObject nextButton; 
	public GameObject text;  
	public GameObject rawimage;
	public GameObject loseRetry;
	public GameObject loseHome;
	private string appID = "ca-app-pub-0000000000000000~0000000000";
	private string intAddUnitID = "ca-app-pub-0000000000000000/0000000000";
	private InterstitialAd interstitial;

	private void Start () {
		obj = GameObject.Find("Controler");
		controller = obj.GetComponent<LevelPrototype>();
		int levelNumber = controller.LevelID;
		audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		
		if (PlayerPrefs.GetInt("fullVersion") == 1 || levelNumber == 36){
			
			// On level 36, Next is hidden and the heading changes. Without the full version no ad
			// is requested on this level either, so interstitial stays null.
			if(levelNumber == 36){
				nextButton.SetActive(false);
				text.GetComponent<Text>().text = "Congratulations!";
			}
		}
		else{
			MobileAds.Initialize(appID);
			interstitial = new InterstitialAd(intAddUnitID);
			RequestInterstitial();
		}
	}

	public void ShowWin(){
		winUI.SetActive(true);
		if(PlayerPrefs.GetInt("fullVersion") == 1){
			nextButton.SetActive(controller.LevelID != 36);
		}
		else{
			IAPInterface.SetActive(true);
			nextButton.SetActive(false);
			// Next stays hidden for three seconds, until ShowInterstitial restores it.
			Invoke("ShowInterstitial",3f);
		}			
	}
	public void ShowLose(){
		loseUI.SetActive(true);
		if(PlayerPrefs.GetInt("fullVersion") == 1){
			// With the full version the Retry and Home buttons are left as they are, so no later
			// call is needed to restore them.
			rawimage.GetComponent<VideoPlayer>().Play();
			audioManager.playExplosion();
		}
		else{
			IAPInterface.SetActive(true);
			loseRetry.SetActive(false);
			loseHome.SetActive(false);
			rawimage.GetComponent<VideoPlayer>().Play();
			audioManager.playExplosion();			
			Invoke("ShowInterstitial",4f);
		}
	}
	/// <summary>
	/// This is called by name through Invoke, so renaming it breaks the delayed call. Buttons come
	/// back even with no loaded ad, but Next never on level 36. The win field, not the Show method
	/// that ran, decides which buttons return.
	/// </summary>
	public void ShowInterstitial(){
		if (interstitial != null && interstitial.IsLoaded()) {
            interstitial.Show();
        }
		if(win)
			nextButton.SetActive(controller.LevelID != 36);
		else{
			loseRetry.SetActive(true);
			loseHome.SetActive(true);
		}
	}
	
	private void RequestInterstitial()
    {
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }

	public void HomePressed(){
		audioManager.playClick();
		obj = GameObject.Find("Controler");
		controller = obj.GetComponent<LevelPrototype>();
		controller.Destroy();
	}
	public void RetryPressed(){
		audioManager.playClick();
		obj = GameObject.Find("Controler");
		controller = obj.GetComponent<LevelPrototype>();
		int levelNumber = controller.LevelID;
		// The level number is read before leaving the level view, then set on the briefing menu
		// once it is shown, so Retry replays the same level.
		controller.levelView.OnBackPressed();
		SimpleMenu<BreefingMenu>.Show();
		Menu<BreefingMenu>.Instance.levelNumber = levelNumber;
	}
	public void NextPressed(){
		audioManager.playClick();
		ContinueToNextLevel();
	}

	public void ContinueToNextLevel(){
		obj = GameObject.Find("Controler");
		controller = obj.GetComponent<LevelPrototype>();
		// Finishing level 5 stores 6 as unlockedLevel, unless a higher level is already stored.
		int levelNumber = controller.LevelID +1;
        PlayerPrefs.SetInt("unlockedLevel",Mathf.Max(levelNumber, PlayerPrefs.GetInt("unlockedLevel")));
        // The log prints levelNumber, not the larger value that may have been stored.
        Debug.Log("Setting first unlocked level to:"+levelNumber);

		controller.levelView.OnBackPressed();
		SimpleMenu<BreefingMenu>.Show();
		Menu<BreefingMenu>.Instance.levelNumber = levelNumber;
	}

	private void Update () {
	}	
}
