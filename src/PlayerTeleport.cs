/*
 * Lets the player teleport while standing in a trigger tagged Teleporter: trigger events remember
 * the current teleporter, and the interaction input moves the player to that teleporter's
 * destination and detaches the grappling hook.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerTeleport : MonoBehaviour
{
    [SerializeField] private GameObject currentTeleporter;
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Interaction(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            if(currentTeleporter != null) 
            {
                // The teleporter object must carry a Teleport component with a destination set.
                transform.position = currentTeleporter.GetComponent<Teleport>().GetDestination().position;
                GrapplingHook.instance.joint.enabled = false;
                GrapplingHook.instance.line.enabled = false;
            }
            Debug.Log("pressed");
        }
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Teleporter"))
        {
            currentTeleporter = collision.gameObject;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Teleporter"))
        {
            // Clearing only the matching object keeps a newer teleporter that was entered while
            // the old one still overlapped.
            if(collision.gameObject == currentTeleporter)
            {
                currentTeleporter = null;
            }
            
        }
    }
}
