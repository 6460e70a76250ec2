using UnityEngine;

/// <summary>
/// Any player entering the zone is moved to the GameManager spawn point.
/// </summary>
public class respawnPlayer : MonoBehaviour
{
    // Méthode de zone de respwan
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Si l'objet touché est un player
        if (col.CompareTag("Player"))
        {
            // On spawn le player au point de spawn assigné par la variable de GameManager
            PlayerMovement.instance.gameObject.transform.position = GameManager.instance.playerRespwan.transform.position;
        }
    }
}
