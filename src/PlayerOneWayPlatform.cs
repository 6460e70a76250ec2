using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Lets the player drop through a OneWayPlatform by ignoring its collider for a while.
/// </summary>
public class PlayerOneWayPlatform : MonoBehaviour
{
    // La platform actuelle de type oneWayPlatform
    private GameObject currentOneWayPlatform;

    // Le collider du player qu'on affilie
    [SerializeField]
    private CapsuleCollider2D playerCollider;
    /// <summary>
    /// Works only while standing on a platform recorded by OnCollisionEnter2D.
    /// </summary>
    public void OneWayPlatform(InputAction.CallbackContext context)
    {
        // Si on appuie sur la touche et qu'il y a une platform sous les pieds du player
        if (context.performed && currentOneWayPlatform != null)
        {
            // Le player traverse la platform dans la coroutine
            Debug.Log("pressed");
            StartCoroutine(DisableCollision());

        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Si le collider de la platform à un tag platform
        if (col.gameObject.CompareTag("OneWayPlatform"))
        {
            Debug.Log("trigger");
            // Remembers the last one-way platform touched; leaving any one clears it.
            currentOneWayPlatform = col.gameObject;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        // Si le collider de la platform  a le tag "oneWayPlatform", L'objet n'a pas de platform en dessous de soi
        if ((other.gameObject.CompareTag("OneWayPlatform")))
        {
            currentOneWayPlatform = null;
        }
    }

    // Permet d'éviter d'être coincé dans une platform ou au plafond, et d'éviter un player qui tremble
    IEnumerator DisableCollision()
    {

        // The platform needs a CompositeCollider2D.
        CompositeCollider2D platformCollider = currentOneWayPlatform.GetComponent<CompositeCollider2D>();

        // Le player est ignoré
        Physics2D.IgnoreCollision(playerCollider, platformCollider, true);

        // On attend 1 seconde que le player jump à l'interieur de la platform
        yield return new WaitForSeconds(1f);

        // Le player reprend une collision normal
        Physics2D.IgnoreCollision(playerCollider, platformCollider, false);

    }


}
