/*
 * Runs one level's on-screen dialogs. Start shows the story dialog until HelpOK stores showHelp as
 * 1. The chain goes story, then help, then the second story dialog. GameOverUI shows the win or
 * lose dialog, updates unlock progress in PlayerPrefs, silences the stopAudios sources and, on
 * mobile, shows an ad a second later unless RemoveAds is set. Pause changes the time scale. Every
 * scene-changing button resets the time scale to 1 and starts Loading, which stores the async
 * operation that Update reads to fill the loading bar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager1 : MonoBehaviour
{
    public Transform LoadingDailog;
    public Transform pauseDailog;
    public Transform gameLoseDailog;
    public Transform gameWinDailog;
    public Transform helpDailog;
    public Transform storyDailog;
    public Transform story1Dailog;
    public GameObject nextButton;
    public UnityEngine.UI.Image loadingSlider;
    public AudioClip gameWin;
    public AudioClip gameLose;
    public AudioSource[] stopAudios;
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
    private AudioSource myAudio;

    // Use this for initialization
    void Start()
    {
        myAudio = GetComponent<AudioSource>();

        // GetInt returns 0 for a missing key, so a fresh install always sees the story.
        if (PlayerPrefs.GetInt("showHelp") == 0)//for story
        {
            //story
            storyDailog.gameObject.SetActive(true);  
        }
    }
	
	// Update is called once per frame
	void Update()
    {
        try
        {
            if (asyncLevelLoad != null)
            {
                // Clamp keeps the fill between 0 and 1 whatever the operation reports.
                loadingSlider.fillAmount = Mathf.Clamp(asyncLevelLoad.progress, 0f, 1f);
            }
        }
        catch(System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
        
    }
    private void PlayButtonSound()
    {
        myAudio.Play();
    }
    public void GameOverUI(bool status)
    {
        if(status==true)
        {
            //gameover true.							
            gameWinDailog.gameObject.SetActive(true);
            UnlockNextLevel();

            myAudio.PlayOneShot(gameWin);
            // Invoke finds the method by its name string, so renaming WinDelay or LoseDelay stops
            // the ad with no compile error.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                Invoke("WinDelay", 1.0f);
            }
        }
        else
        {
			//gameover false.			
            gameLoseDailog.gameObject.SetActive(true);
            myAudio.PlayOneShot(gameLose);
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                Invoke("LoseDelay", 1.0f);
            }
        }
        // Runs for both results, and nothing here turns these sources back on; only ResumeGame
        // re-enables them.
        foreach (var audio in stopAudios)
        {
            audio.enabled = false;
        }
    }
    void WinDelay()
    {
        ConsoliAds.Instance.LogScreen("Level Win");
        // An unset RemoveAds reads as 0, so ads show until a nonzero value is saved.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(ConsoliAds.InterstialPos.ONLEVELWIN);
        }
    }
    void LoseDelay()
    {
        ConsoliAds.Instance.LogScreen("Level Lose");
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(ConsoliAds.InterstialPos.ONLEVELLOSE);
        }
    }
    public void UnlockNextLevel()
    {
        // Example: CurrentLevel 3 with UnlockLevels 3 raises UnlockLevels to 4; with UnlockLevels
        // at 5 (replaying level 3) nothing changes. At level 10 or above there is no next level,
        // so the next button is hidden.
        if (PlayerPrefs.GetInt("CurrentLevel") < 10)
        {
            if (PlayerPrefs.GetInt("UnlockLevels") == PlayerPrefs.GetInt("CurrentLevel"))
            {
                PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("UnlockLevels") + 1);
            }
        }
        else
        {
            nextButton.SetActive(false);
        }
    }
    public void StoryOK()
    {
        PlayButtonSound();
        storyDailog.gameObject.SetActive(false);
        // Closing the story opens help, and HelpOK then opens the second story dialog.
        helpDailog.gameObject.SetActive(true);
    }
    public void Story1OK()
    {
        PlayButtonSound();
        story1Dailog.gameObject.SetActive(false);
    }
    public void HelpOK()
    {
        PlayButtonSound();
        helpDailog.gameObject.SetActive(false);
        story1Dailog.gameObject.SetActive(true);
        // Saved at once so the intro is skipped on the next Start even if the app is closed.
        PlayerPrefs.SetInt("showHelp", 1);
        PlayerPrefs.Save();
    }
    public void PauseGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial(ConsoliAds.InterstialPos.ONPAUSE);
            }
        }
        PlayButtonSound();
        // Scaled time slows to a thousandth rather than stopping; each loading method sets it back
        // to 1.
        Time.timeScale = 0.001f;
        foreach(var audio in stopAudios)
        {
            audio.enabled = false;
        }
        // An interstitial requested above may appear over this dialog on mobile.
        pauseDailog.gameObject.SetActive(true);
    }
    public void ResumeGame()
    {
        PlayButtonSound();
        Time.timeScale = 1;
        foreach (var audio in stopAudios)
        {
            audio.enabled = true;
        }
        pauseDailog.gameObject.SetActive(false);
    }
    public void RestartGame()
    {
        PlayButtonSound();
        Time.timeScale = 1;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("GamePlay"));
        
    }
    public void FreeKillRestart()
    {
        PlayButtonSound();
        Time.timeScale = 1;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("FreeKillMode"));
    }
    public void MainMenu()
    {
        PlayButtonSound();
        Time.timeScale = 1;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);		
        StartCoroutine(Loading("MainMenu"));
    }
    public void NextLevel()
    {
        PlayButtonSound();
        Time.timeScale = 1;
        gameWinDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);

        // Advanced before loading, so the next win's UnlockNextLevel compares against the new
        // level number.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);

        StartCoroutine(Loading("GamePlay"));
    }
    /// <summary>
    /// Stores the operation in the shared field before yielding, so Update can poll its progress
    /// while this coroutine waits.
    /// </summary>
    IEnumerator Loading(string LevelName)
    {
        // Start an asynchronous operation to load the scene that was passed to this coroutine.
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);

        // Wait until the asynchronous operation to load the new scene is done.
        yield return asyncLevelLoad;
    }
}
