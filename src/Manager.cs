/*
 * Gives other objects the LevelManager found on the referenced game manager object.
 */
using UnityEngine;
 
public class Manager : MonoBehaviour
{
    public GameObject gameManager;
 
    public LevelManager GetLevelManager()
    {
        return gameManager.GetComponent<LevelManager>();
    }    
}
