using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the player.
/// </summary>
public class ThirdPersonOrbitCamBasic : MonoBehaviour
{
    [HideInInspector]
    public Transform player;

    [SerializeField]
    private Vector3 offset = new Vector3(0, 2, -4);

    void LateUpdate()
    {
        transform.position = player.position + offset;
    }
}
