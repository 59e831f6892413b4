using UnityEngine;
 
/// <summary>
/// Scene data for one level. The entries in targets are object names to match against;
/// enableObjects and disableObjects are toggled when the level starts.
/// </summary>
public class Level : MonoBehaviour
{	
	public string[] targets;
	public Transform playerPosition;
	public Transform[] enableObjects;
	public Transform[] disableObjects;
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
