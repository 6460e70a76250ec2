using UnityEngine;

/// <summary>
/// Moves toward the player at speed units per second, stopping within stoppingDistance.
/// </summary>
public class bathFollow : MonoBehaviour
{
    public float speed; // Vitesse de déplacement du personnage
    public float stoppingDistance; // Distance d'arrêt du personnage

    private Transform target; // Référence à la cible (le joueur)

    /// <summary>
    /// Needs an object tagged Player at start.
    /// </summary>
    void Start()
    {
        // Trouve la cible dans la scène
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    /// <summary>
    /// Movement uses scaled deltaTime, so the pet slows along with slow motion.
    /// </summary>
    void Update()
    {
        // Vérifie si le personnage doit se déplacer
        if (Vector2.Distance(transform.position, target.position) > stoppingDistance)
        {
            // Déplace le personnage vers la cible
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
   }
}
