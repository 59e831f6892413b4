using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu scene: the level buttons, and the levels panel reopened when the player comes back from a level.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static bool returnedFromGameplay;

    [SerializeField]
    private GameObject levelsPanel;

    void Start()
    {
        if(returnedFromGameplay)
        {
            levelsPanel.SetActive(true);
            returnedFromGameplay = false;
        }
    }

    public void PlayLevel(int level)
    {
        Preferences.SetSelectedLevel(level);
        SceneManager.LoadScene(1);
    }
}
