using UnityEngine;

/// <summary>
/// Holds the weapon that attacks use; without one the player attacks unarmed.
/// </summary>
public class PlayerAttack : MonoBehaviour
{
    private Transform weapon;

    public void SetWeaponProperties(Transform weaponInHand)
    {
        weapon = weaponInHand;
    }

    public void SetNormalAttack()
    {
        weapon = null;
    }
}
