/*
 * Central controller of a gameplay scene. In Awake it fixes the window size and frame rate, wires
 * the player, camera and sibling managers together, and starts the level through LevelManager. UI
 * buttons call its public methods, which forward to the player components, the HUD and the sound
 * manager. It tracks pause, success and failure so that Escape can only pause while the level is
 * undecided. Menu and restart show an interstitial before changing scene when an ad manager was
 * found, and NextLevel tries a rewarded video.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
 
public class GameManagerC : MonoBehaviour
{
    [HideInInspector]
    public static GameManagerC gameManager;	
    public Transform mainPlayer;
    public Transform mainCamera;
    

    [HideInInspector]
    public LevelManager levelManager;

    public HUDManager hudManager;
    private AdManager adManager;

    private GameSettingManager gameSettingManager;
    private SoundManager soundManager;
    private bool paused;
    private bool failed;
    private bool success;
    
    [Serializable]
    public class UIPanel
    {
        public GameObject levelStartPanel;
        public GameObject pausePanel;
        public GameObject successPanel;
        public GameObject failedPanel;
        public GameObject gameSettingPanel;
    }
 
    public UIPanel uiPanels;
    private void Awake()
    {
        // Passing false runs windowed at 1280 by 720; timeScale is reset to 1 because
        // Time.timeScale is global and a pause or slow-motion value survives a scene load.
        Screen.SetResolution(1280, 720, false);
        Application.targetFrameRate = 30;
        Time.timeScale = 1;
        // A destroyed previous instance tests false with Unity's object check, so the manager of a
        // reloaded scene takes its place.
        if(!gameManager)
        gameManager = this;
 
        // The player must carry BasicBehaviour and the camera ThirdPersonOrbitCamBasic, or Awake
        // stops here with a null reference.
        mainPlayer.GetComponent<BasicBehaviour>().gameManager = this;   
        mainCamera.GetComponent<ThirdPersonOrbitCamBasic>().player = mainPlayer;  
        
        soundManager = GetComponent<SoundManager>();
        levelManager = GetComponent<LevelManager>();
        gameSettingManager = GetComponent<GameSettingManager>();
        // player must be set before InitialSettings, which moves it to the level's start point.
        levelManager.player = mainPlayer.gameObject;
        levelManager.InitialSettings();  
        uiPanels.levelStartPanel.SetActive(true);

        if(!adManager)
        {
            // FindGameObjectWithTag throws when the tag is undefined and returns null when no
            // object has it, so the catch covers both; adManager then stays null and every ad call
            // below is skipped.
            try
            {
                adManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManager>();
            }
            catch(Exception)
            {
                Debug.Log("<color=red>AdManager not found</color>");
            }

        }        
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored once the success or failed panel is up, so pausing cannot cover
            // the result.
            if(!success && !failed)
            {
                Pause();
            }         
        }

        // The L key ends the current level as a success directly.
        if(Input.GetKeyDown(KeyCode.L))
        {
            levelManager.LevelSuccessfull();
        }
    }

    public void PlayUISound()
    {
        soundManager.PlayUIButtonClickSound();
    }

    public void Pause()
    {
        if(!paused)
        {
            // A near-zero scale of 0.001 lets time creep forward rather than stop; a second call
            // restores normal speed and hides the panel.
            Time.timeScale = 0.001f;
            uiPanels.pausePanel.SetActive(true);
            paused = true;
        }
        else
        {
            Time.timeScale = 1;
            uiPanels.pausePanel.SetActive(false);
            paused = false;
        }
        PlayUISound();
    }

    public void Menu()
    {
        PlayUISound();
        if (adManager != null)
        {
            // The interstitial appears only if already loaded; the scene at build index 0 loads
            // right after either way.
            adManager.ShowADD();
        }
        SceneManager.LoadScene(0);
    }

    public void NextLevel()
    {
        if (adManager != null)
        {
            // The rewarded video is tried first, then LevelManager loads the menu scene.
            adManager.showrewardadd();
        }
        levelManager.NextLevel();
    }   

    public void LevelStartOk()
    {
        PlayUISound();
        uiPanels.levelStartPanel.SetActive(false);
    }

    public void Resume()
    {
        Time.timeScale = 1;
        uiPanels.pausePanel.SetActive(false);
        paused = false;
        PlayUISound();
    }

    public void Restart()
    {
        PlayUISound();
        if (adManager != null)
        {
            adManager.ShowADD();
        }
        // Loads the scene at build index 1; the new manager starts with paused, failed and success
        // all false again.
        SceneManager.LoadScene(1);
        
    }

    public void Success()
    {
        uiPanels.successPanel.SetActive(true);
        soundManager.PlayLevelSuccessSound();
        // Setting success blocks further Escape pauses in Update.
        success = true;
    }

    public void Failed()
    {
        uiPanels.failedPanel.SetActive(true);
        soundManager.PlayLevelFailSound();
        failed = true;
    }

    public void RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.escapegame");
    }

    public void OpenSettings()
    {
        PlayUISound();
        uiPanels.gameSettingPanel.SetActive(true);
        gameSettingManager.OpenSettings();
    }

    public void SaveSettingsAndClose()
    {
        PlayUISound();
        uiPanels.gameSettingPanel.SetActive(false);
        gameSettingManager.SaveSettingsAndClose();
    }

    public void ToggleInventory()
    {
        mainPlayer.GetComponent<PlayerInventory>().ToggleInventory();
        PlayUISound();
    }

    public void PickUp(GameObject button)
    {
        // The button hides itself before the pick-up runs, so it cannot be pressed twice for the
        // same item.
        button.SetActive(false);
        mainPlayer.GetComponent<PlayerTriggerEvents>().ExecutePickUp();
        PlayUISound();
    }

    public void Interact(GameObject button)
    {
        mainPlayer.GetComponent<PlayerTriggerEvents>().ExecuteActivity(button);
        PlayUISound();
    }

    public void ToggleCrouch()
    {
        // The bool PlayerCrouch returns picks the sprite: true shows the stand image and false the
        // crouch image.
        bool status =  mainPlayer.GetComponent<BasicBehaviour>().PlayerCrouch();
        hudManager.CrouchButtonStatus(status);
    }

    public void PlayerSprintStart()
    {
        mainPlayer.GetComponent<BasicBehaviour>().PlayerSprint(true);
    }

    public void PlayerSprintStop()
    {
        mainPlayer.GetComponent<BasicBehaviour>().PlayerSprint(false);
    }

    public void ShowNotificationText(string text = "")
    {
        hudManager.ShowNotification(text);
    }
}
