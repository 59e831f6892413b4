/*
 * Sets up one active level out of a serialized array and counts down its targets. InitialSettings,
 * called after player is set, picks the level number, activates that level, moves the player to
 * its start point and toggles its listed objects. TargetKilled and ObjectiveCheck clear matching
 * target names. When none remain, the level ends as a success, after a slow-motion pause for a
 * kill and after a four-second delay for an objective.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelManager : MonoBehaviour
{
    [HideInInspector]
    public GameObject player;

    private GameManagerC gameManager;
    
    [SerializeField]
    private Level[] levels;
 
    [SerializeField]
    private int currentLevel = 1;
  
    private int totalTargets;

    public void InitialSettings()
    {
        gameManager = GetComponent<GameManagerC>();
        LevelSetting();
    }
 
    private void LevelSetting()
    {
        if (currentLevel == 0)
        {
            currentLevel = Preferences.GetSelectedLevel();
        }

        MonoBehaviour.print("Playing level = "+currentLevel);

        // Example: currentLevel 3 uses levels[2]; any value outside 1 to levels.Length here is out
        // of range.
        levels[currentLevel-1].gameObject.SetActive(true);
 
        player.transform.position = levels[currentLevel-1].playerPosition.position;
        player.transform.rotation = levels[currentLevel-1].playerPosition.rotation;
 
        totalTargets = levels[currentLevel-1].targets.Length;
 
        EnableLevelObjects();
        DisableLevelObjects();
    }
 
    public void NextLevel()
    {
        MainMenu.returnedFromGameplay = true;
        SceneManager.LoadScene("MenuScene");
    }
 
    public void LevelSuccessfull()
    {
        MonoBehaviour.print("<color=green> Level Successfull </color>");
        gameManager.Success();
        Preferences.SaveLevel(currentLevel);
    }

    public void LevelFailed()
    {
        gameManager.Failed();
        MonoBehaviour.print("<color=red> Level Failed </color>");
    }
 
    public void TargetKilled(GameObject victim)
    {
        for(int i = 0; i < levels[currentLevel-1].targets.Length; i++ )
        {            
            if(victim.name == levels[currentLevel-1].targets[i])                
            {
                // Example: targets {"A","B"} with a count of 2; killing A leaves {"Clear","B"} and
                // 1, and a second kill named A finds no match and changes nothing. Names must
                // match exactly, and only the first match is cleared.
                levels[currentLevel-1].targets[i] = "Clear";
                totalTargets--;
                break;
            }
        }
 
        if(totalTargets == 0)
        {
            StartCoroutine(LastKill());
        }
    }

    public void ObjectiveCheck(GameObject obj)
    {
        for(int i = 0; i < levels[currentLevel-1].targets.Length; i++ )
        {            
            if(obj.name == levels[currentLevel-1].targets[i])                
            {
                levels[currentLevel-1].targets[i] = "Clear";
                totalTargets--;
                break;
            }
        }

        if(totalTargets == 0)
        {
            Invoke("LevelSuccessfull",4);
        }
    }

    IEnumerator LastKill()
    {
        // At scale 0.2 the 0.8 scaled seconds last about 4 real seconds; after that come 0.5
        // seconds at normal speed before success.
        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.5f);
        LevelSuccessfull();
    }
 
    private void EnableLevelObjects()
    {
        for(int i = 0; i < levels[currentLevel-1].enableObjects.Length; i++)
        {
            levels[currentLevel-1].enableObjects[i].gameObject.SetActive(true);
        }
    }
 
    private void DisableLevelObjects()
    {
        for(int i = 0; i < levels[currentLevel-1].disableObjects.Length; i++)
        {
            levels[currentLevel-1].disableObjects[i].gameObject.SetActive(false);
        }
    }
}
