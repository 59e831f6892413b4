/*
 * Holds the player's picked-up weapons and objects in two lists of up to four each and tracks
 * which item is in hand. SaveToInventory files an item by its PickUpObjectProperty type, stamps
 * its list index into pickUpID and registers it with the InventoryManager on inventoryUI, and a
 * newly stored weapon goes straight to the hand. Switching and selecting hide the previous item in
 * hand, show the new one and update PlayerAttack. RemoveItem finds an item by its pickUpID,
 * renumbers the rest, refreshes the UI and destroys the item.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class PlayerInventory : MonoBehaviour
{
    private enum ItemType
    {
        Weapon,
        Object,
    };
 
    public Transform inventoryUI;
    private Preferences preferences;
    private ItemType itemType;
    /// <summary>
    /// These caps bound the two lists; currentWeaponIndex and currentObjectIndex serve both as the
    /// counts and as the next free index.
    /// </summary>
    private int maxWeaponsAllowed = 4;
    private int maxObjectsAllowed = 4;
    private Transform itemInHand;
    private List<Transform> weaponList;
    private List<Transform> objectList;
    /// <summary>
    /// weaponPivot is the list index of the weapon in hand.
    /// </summary>
    private int weaponPivot;
    private int currentWeaponIndex;
    private int currentObjectIndex;
    private PlayerAttack playerAttack;
 
    private Transform itemInHandProperty
    {
        get
        {
            return itemInHand;
        }      
        set
        {
            itemInHand = value;
        }
    }
     
        
 
    void Start()
    {
        playerAttack = GetComponent<PlayerAttack>();
        weaponList = new List<Transform>();
        objectList = new List<Transform>();
    }
 
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            // E and Q step through the weapon list by one; SwitchWeapon rejects a step past either
            // end.
            SwitchWeapon(weaponPivot + 1);
        }
 
        if(Input.GetKeyDown(KeyCode.Q))
        {
            SwitchWeapon(weaponPivot - 1);
        }
 
        if(Input.GetKeyDown(KeyCode.M))
        {
            if(inventoryUI.gameObject.activeSelf)
            {
                  inventoryUI.gameObject.SetActive(false);
            }
            else
            {
                inventoryUI.gameObject.SetActive(true);
            }
        }
    }


    public void ToggleInventory()
    {
        if(inventoryUI.gameObject.activeSelf)
        {
                inventoryUI.gameObject.SetActive(false);
        }
        else
        {
            inventoryUI.gameObject.SetActive(true);
        }
    }
 
    public void SaveToInventory(Transform item)
    {
            //Weapon Storage condition
            if((int)item.GetComponent<PickUpObjectProperty>().pickUpType == (int)ItemType.Weapon)
            {
                // Example: with three weapons stored the count is 3, so the new weapon gets
                // pickUpID 3 and the count becomes 4; a fifth weapon is refused and only logged.
                if(currentWeaponIndex < maxWeaponsAllowed)
                {
                   // A newly stored weapon replaces whatever is in hand; the old item is hidden,
                   // not dropped.
                   if(itemInHandProperty)
                   {
                       itemInHandProperty.gameObject.SetActive(false);
                   }
                   item.GetComponent<PickUpObjectProperty>().pickUpID = currentWeaponIndex;
                   weaponList.Add(item);
                   weaponPivot = currentWeaponIndex;
                   inventoryUI.GetComponent<InventoryManager>().AddInInventory(currentWeaponIndex, item.GetComponent<PickUpObjectProperty>().pickUpImage, "Weapon", true);
 
                   currentWeaponIndex++;
                   // The new weapon must be in hand before SelectWeapon, which reads it.
                   itemInHandProperty = item;
                   SelectWeapon();
                }
                else
                {
                    MonoBehaviour.print("Weapon Inventory Full");
                }
            }
 
            //Object Storage Condition
            if(item.GetComponent<PickUpObjectProperty>().pickUpType == PickUpObjectProperty.PickUpType.Object)
             {
 
                 // Objects are only stored here; SelectObject later puts one in hand.
                 if(currentObjectIndex < maxObjectsAllowed)
                {
                  item.GetComponent<PickUpObjectProperty>().pickUpID = currentObjectIndex;
                  objectList.Add(item);
                  inventoryUI.GetComponent<InventoryManager>().AddInInventory(currentObjectIndex, item.GetComponent<PickUpObjectProperty>().pickUpImage, "Object", false);
                  currentObjectIndex++;
                }
                else
                {
                    MonoBehaviour.print("Objects Inventory Full");
                }
             }
    }
 
    public bool IsInventoryFull(Transform itemToStore)
    {
         // A type counts as a weapon when its numeric value equals ItemType.Weapon, which is 0.
         // The object check compares PickUpType directly, and any other type returns false.
         if((int)itemToStore.GetComponent<PickUpObjectProperty>().pickUpType == (int)ItemType.Weapon)
            {
                if(currentWeaponIndex >= maxWeaponsAllowed)
                {
                    return true;
                }
            }

            if(itemToStore.GetComponent<PickUpObjectProperty>().pickUpType == PickUpObjectProperty.PickUpType.Object)
            {
                if(currentObjectIndex >= maxObjectsAllowed)
                {
                    return true;
                }
            }

            return false;
    }
 
    public Transform GetItemInHand()
    {
        return itemInHandProperty;
    }
 
    public void SwitchWeapon(int index)
    {
        // The valid range is 0 to Count-1, so an empty list rejects every index and weaponPivot
        // stays unchanged.
        if(index > weaponList.Count-1 || index < 0)
        {
            MonoBehaviour.print("No more weapon");
            return;
        }
 
        weaponPivot = index;
        
        if(itemInHandProperty)
        itemInHandProperty.gameObject.SetActive(false);
        
        itemInHandProperty = weaponList[weaponPivot];
        itemInHandProperty.gameObject.SetActive(true);
        SelectWeapon();
    }
 
    public void SelectObject(int selectedObject)
    {
        // Only the hand reference, the preview image and the attack mode change here; making the
        // object visible is left to the caller.
        itemInHandProperty = objectList[selectedObject];
        inventoryUI.GetComponent<InventoryManager>().SetInventoryItemInHand(itemInHandProperty.GetComponent<PickUpObjectProperty>().pickUpImage);
        playerAttack.SetNormalAttack();
    }
 
    public void SelectWeapon()
    {
        playerAttack.SetWeaponProperties(itemInHandProperty);
        inventoryUI.GetComponent<InventoryManager>().SetInventoryItemInHand(itemInHandProperty.GetComponent<PickUpObjectProperty>().pickUpImage);
    }
 
    public void SelectedWeaponFromInventory(int index)
    {
        inventoryUI.gameObject.SetActive(false);
        // Unlike in SwitchWeapon, the index is not range-checked here, so it must come from a
        // valid inventory slot.
        weaponPivot = index;
        
        if(itemInHandProperty)
        itemInHandProperty.gameObject.SetActive(false);
        
        itemInHandProperty = weaponList[weaponPivot];
        itemInHandProperty.gameObject.SetActive(true);
        SelectWeapon();
    }
 
    public void SelectedObjectFromInventory(int index)
    {
        inventoryUI.gameObject.SetActive(false);
        
        if(itemInHandProperty)
        itemInHandProperty.gameObject.SetActive(false);
        
        // SelectObject must run before the SetActive below, because it changes which item is in
        // hand.
        SelectObject(index);
        itemInHandProperty.gameObject.SetActive(true);
    }
 
    public void RemoveItem(Transform itemToRemove)
    {
        // The item's pickUpID must still be the index set when it was stored or last renumbered,
        // since that index locates it in both the UI and the list.
        if((int)itemToRemove.GetComponent<PickUpObjectProperty>().pickUpType == (int)ItemType.Weapon)
        {
                 //Remove from weapon Inventory
                 inventoryUI.GetComponent<InventoryManager>().RemoveWeaponItem(itemToRemove.GetComponent<PickUpObjectProperty>().pickUpID);
                 // RemoveAt shifts later entries down, so each takes its new index as pickUpID.
                 weaponList.RemoveAt(itemToRemove.GetComponent<PickUpObjectProperty>().pickUpID);
                 for(int i = 0; i < weaponList.Count; i++)
                 {
                     weaponList[i].GetComponent<PickUpObjectProperty>().pickUpID = i;
                 }
                 // Example: weapons at 0, 1 and 2 with weapon 1 removed leave the list [w0, w2];
                 // w2 is renumbered to 1 and the count drops to 2, so the next weapon stored gets
                 // index 2.
                 currentWeaponIndex--;
        }

        if(itemToRemove.GetComponent<PickUpObjectProperty>().pickUpType == PickUpObjectProperty.PickUpType.Object)
        {
            //Remove from Object Inventory
            inventoryUI.GetComponent<InventoryManager>().RemoveObjectItem(itemToRemove.GetComponent<PickUpObjectProperty>().pickUpID);
            objectList.RemoveAt(itemToRemove.GetComponent<PickUpObjectProperty>().pickUpID);
            for(int i = 0; i < objectList.Count; i++)
            {
                objectList[i].GetComponent<PickUpObjectProperty>().pickUpID = i;
            }
            inventoryUI.GetComponent<InventoryManager>().SetInventoryItemInHand(null);  // Remove image from the small object preview section
            // The object count drops the same way, so the next object stored takes the slot after
            // the last one left.
            currentObjectIndex--;
        }

        // The UI is rebuilt from both renumbered lists before the item's game object is destroyed.
        inventoryUI.GetComponent<InventoryManager>().UpdateInventory(weaponList, objectList);
        Destroy(itemToRemove.gameObject);
    }
}
