using UnityEngine;

/// <summary>
/// Moves the player on the two input axes at walk, sprint or crouch speed.
/// </summary>
public class BasicBehaviour : MonoBehaviour
{
    [HideInInspector]
    public GameManagerC gameManager;

    [SerializeField]
    private float walkSpeed = 2f;
    [SerializeField]
    private float sprintSpeed = 5f;
    [SerializeField]
    private float crouchSpeed = 1f;
    private bool crouching;
    private bool sprinting;

    void Update()
    {
        // Crouching wins over sprinting.
        float speed = crouching ? crouchSpeed : sprinting ? sprintSpeed : walkSpeed;
        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        transform.position = transform.position + direction * (speed * Time.deltaTime);
    }

    public bool PlayerCrouch()
    {
        crouching = !crouching;
        return crouching;
    }

    public void PlayerSprint(bool status)
    {
        sprinting = status;
    }
}
