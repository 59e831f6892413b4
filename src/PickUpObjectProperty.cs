using UnityEngine;

/// <summary>
/// Marks an object the player can pick up; pickUpID is set to its inventory slot when stored.
/// </summary>
public class PickUpObjectProperty : MonoBehaviour
{
    // The order matches PlayerInventory.ItemType, which this is cast to.
    public enum PickUpType
    {
        Weapon,
        Object,
    };

    public PickUpType pickUpType;
    [HideInInspector]
    public int pickUpID;
    public Sprite pickUpImage;
}
