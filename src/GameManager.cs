using UnityEngine;

/// <summary>
/// Sets up the scene at start: turns off player collisions with grapple targets and pets, then
/// places the player.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject playerRespwan;
    
    private GameObject[] grapple;
    public GameObject[] pet;
    public static GameManager instance;

    /// <summary>
    /// A later instance takes over, so instance is always the last one to wake.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("Plus d'une instance de Movement dans la scène!");
        }
        instance = this;
    }

    void Start()
    {

        // Le collider du player
        BoxCollider2D playerCollider =  GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider2D>();
        // Tous les grapples de la scene
        grapple = GameObject.FindGameObjectsWithTag ("Grapple");
        // Needs a Player tag, and each Grapple or Pet object needs a Collider2D, or Start throws.
        pet = GameObject.FindGameObjectsWithTag ("Pet");

        // Boucle qui recupère le collider de chaque grapples
        foreach (GameObject grapples in grapple)
        {
            Collider2D col = grapples.GetComponent<Collider2D>();

            // Le player est ignoré
            Physics2D.IgnoreCollision(playerCollider, col, true);

        }

        // Pets ignore the player so they can follow without pushing it.
        foreach (GameObject pets in pet)
        {
            Collider2D col = pets.GetComponent<Collider2D>();

            // Le player est ignoré
            Physics2D.IgnoreCollision(playerCollider, col, true);

        }

        // Placement du player sur le spwan point
        PlayerMovement.instance.gameObject.transform.position = playerRespwan.transform.position;
    }
}
