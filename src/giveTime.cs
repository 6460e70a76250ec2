using UnityEngine;

/// <summary>
/// Refills the slow-motion gauge by timeAdd, capped at 2.5, and disables itself once picked up.
/// </summary>
public class giveTime : MonoBehaviour
{
    // Le bonus du temps que l'objet va rendre 
    public float timeAdd = 0.5f;

    void OnTriggerEnter2D(Collider2D col)
    {
        // Si le player touche l'objet, si son temps de slowmotion est inférieur à 2.5f (sécurité)
        if (col.CompareTag("Player") && PlayerMovement.instance.slowmotionDuration < 2.5f)
        {
            // On additionne le bonus de temps le cas echéant
            PlayerMovement.instance.slowmotionDuration += timeAdd;

            // On enleve l'objet au joueur
            gameObject.SetActive(false);

            // Si le temps dépasse 2.5f 
            if (PlayerMovement.instance.slowmotionDuration > 2.5f)
            {
                // With 2.3 and 0.5 the total 2.8 is cut to 2.5.
                PlayerMovement.instance.slowmotionDuration = 2.5f;
            }
        }
    }
}
