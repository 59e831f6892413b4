using UnityEngine;

/// <summary>
/// Remembers the pick-up or activity object the player stands in, and offers its button on the HUD.
/// </summary>
public class PlayerTriggerEvents : MonoBehaviour
{
    private GameObject triggeredObject;

    // GameManagerC hands itself to the player's BasicBehaviour in Awake.
    private GameManagerC gameManager
    {
        get
        {
            return GetComponent<BasicBehaviour>().gameManager;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        triggeredObject = other.gameObject;
        if(other.GetComponent<PickUpObjectProperty>())
        {
            gameManager.hudManager.PickUpButtonStatus(true);
        }
        else
        {
            gameManager.hudManager.InteractButtonStatus(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        triggeredObject = null;
        gameManager.hudManager.PickUpButtonStatus(false);
        gameManager.hudManager.InteractButtonStatus(false);
    }

    public void ExecutePickUp()
    {
        PlayerInventory playerInventory = GetComponent<PlayerInventory>();
        if(playerInventory.IsInventoryFull(triggeredObject.transform))
        {
            gameManager.ShowNotificationText("Inventory full");
            return;
        }

        playerInventory.SaveToInventory(triggeredObject.transform);
        // An object stays hidden until it is chosen from the inventory; a weapon goes to the hand.
        if(triggeredObject.GetComponent<PickUpObjectProperty>().pickUpType == PickUpObjectProperty.PickUpType.Object)
        {
            triggeredObject.SetActive(false);
        }
    }

    public void ExecuteActivity(GameObject button)
    {
        button.SetActive(false);
        gameManager.levelManager.ObjectiveCheck(triggeredObject);
    }
}
