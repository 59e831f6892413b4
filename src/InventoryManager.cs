using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory UI: four weapon slots, four object slots and a preview of the item in hand. Each slot's
/// button calls PlayerInventory.SelectedWeaponFromInventory or SelectedObjectFromInventory with its index.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    [SerializeField]
    private Image[] weaponSlots;
    [SerializeField]
    private Image[] objectSlots;
    [SerializeField]
    private Image itemInHandImage;

    public void AddInInventory(int slot, Sprite image, string type, bool inHand)
    {
        SetSlot(type == "Weapon" ? weaponSlots[slot] : objectSlots[slot], image);
        if(inHand)
        {
            SetInventoryItemInHand(image);
        }
    }

    public void SetInventoryItemInHand(Sprite image)
    {
        itemInHandImage.sprite = image;
    }

    public void RemoveWeaponItem(int slot)
    {
        SetSlot(weaponSlots[slot], null);
    }

    public void RemoveObjectItem(int slot)
    {
        SetSlot(objectSlots[slot], null);
    }

    public void UpdateInventory(List<Transform> weapons, List<Transform> objects)
    {
        UpdateSlots(weaponSlots, weapons);
        UpdateSlots(objectSlots, objects);
    }

    private void UpdateSlots(Image[] slots, List<Transform> items)
    {
        for(int i = 0; i < slots.Length; i++)
        {
            SetSlot(slots[i], i < items.Count ? items[i].GetComponent<PickUpObjectProperty>().pickUpImage : null);
        }
    }

    // An empty slot is hidden.
    private void SetSlot(Image slot, Sprite image)
    {
        slot.sprite = image;
        slot.gameObject.SetActive(image != null);
    }
}
