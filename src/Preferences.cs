using UnityEngine;

/// <summary>
/// Saved progress: the level chosen in the menu and the highest level completed.
/// </summary>
public class Preferences
{
    public static int GetSelectedLevel()
    {
        return PlayerPrefs.GetInt("SelectedLevel", 1);
    }

    public static void SetSelectedLevel(int level)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
    }

    public static void SaveLevel(int level)
    {
        // Replaying an easier level keeps the highest one completed.
        if(level > PlayerPrefs.GetInt("Level", 0))
        {
            PlayerPrefs.SetInt("Level", level);
        }
    }
}
