using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
/// <summary>
/// Fires a DistanceJoint2D rope toward the mouse and reels the player in; letting go launches the
/// player along its input.
/// </summary>
public class GrapplingHook : MonoBehaviour
{
    // Booléen pour vérifier si le player grapple
    public bool isGrapple;

    // Composants
    PlayerMovement playerMovement;
    /// <summary>
    /// The joint is disabled between grapples, and its distance is reset to the starting value on
    /// release.
    /// </summary>
    [HideInInspector] public DistanceJoint2D joint;
    [HideInInspector] public LineRenderer line;
    private Vector2 targetPos;
    private SpriteRenderer sprite;

    private RaycastHit2D hit;

    // Distance du grapple
    [Header("Distance for the grapple")]
    public float distance = 10f;
    /// <summary>
    /// Joint length from the prefab, put back on release.
    /// </summary>
    private float distanceJoint;

    // Timer pour le cooldown
    private float timeSinceLastUse;

    // Cooldown
    [Header("Cooldown to use")]
    public float cooldownTime = 1f;

    // Force de sortie d'un grapple
    [SerializeField]
    private float boostExitGrapple;

    // Direction de sortie du grapple
    private Vector2 exitDir;

    // Surcharge de la JointDistance value
    public float speedofGrapplin;

    // Les layers ignorés
    [Header("Mask")]
    [SerializeField]
    private LayerMask mask;

    public static GrapplingHook instance;

    /// <summary>
    /// The last instance to wake is kept.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("Plus d'une instance de GrapplingHook dans la scène!");
        }
        instance = this;
    }

    // Méthode de récupération des composants au départ
    void Start()
    {
        playerMovement = PlayerMovement.instance;
        joint = GetComponent<DistanceJoint2D>();
        line = GetComponent<LineRenderer>();

        // Le grapple est désactivé au départ
        joint.enabled = false;
        // The rope starts hidden until a hit.
        line.enabled = false;

        // On garde la distance initiale du joint
        distanceJoint = joint.distance;
    }

    // Méthode appelée chaque frame
    void Update()
    {
        // Si le joint atteint 1 distance de grapple
        if (joint.distance <= 1)
        {
            // The grapple ends by itself once the rope is reeled in to 1.
            joint.enabled = false;
            line.enabled = false;
            isGrapple = false;
        }

        // Si un grapple c'est déployé
        if(joint.enabled)
        {
            // The rope is redrawn every frame from the player to the stored hit point.
            line.SetPosition(0, transform.position);
            line.SetPosition(1, hit.point);

            // Surcharge de vitesse de déplacement du grapple
            joint.distance -= speedofGrapplin * Time.deltaTime;

            
            // Si le player est collé à un wall
            if (playerMovement.IsWalled() && !playerMovement.IsGrounded() && Mathf.Abs(playerMovement.horizontal) != 0)
            {
                // Il joue l'anim de wallSlide
                playerMovement.WallSlide();

                // Le grapple cesse et le player rentre dans l'état de wallSlide
                joint.enabled = false;
                // Grabbing a wall with horizontal input in the air ends the grapple and hands over
                // to wall slide.
                line.enabled = false;
                isGrapple = false;
            }
        }

        // Ajoute sur le timer le temps écoulé depuis la dernière frame
        timeSinceLastUse += Time.deltaTime;
    }

    // Méthode de lancement du grapple
    public void Grappling(InputAction.CallbackContext context)
    {
        // Si on fait un clique droit et le grapple n'est pas en cooldown
        if (context.started && timeSinceLastUse >= cooldownTime)
        {
            // Reads the mouse through the legacy Input API inside an Input System callback.
            targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Casts only up to distance against mask; a target past that range does not register.
            hit = Physics2D.Raycast(transform.position, targetPos - (Vector2)transform.position, distance, mask);

            // Une platform, une oneWayPlatform ou un objet sans Rigidbody2D ne peut pas être ciblé
            if (hit.collider != null && !hit.collider.CompareTag("Ground") && !hit.collider.CompareTag("OneWayPlatform") && hit.collider.GetComponent<Rigidbody2D>() != null)
            {
                // Coroutine qui fige le player au lancement du grapple
                StartCoroutine(GrappelEnabled());

                // Boolean pour vérifier si le player grapple en ce moment
                isGrapple = true;

                // On active le grapple
                joint.enabled = true;

                // Rendu de la corde
                line.enabled = true;

                // Largeur de la corde
                line.SetWidth(0.075f,0.075f);

                // Assignation du corps rigide ciblé au composant Distance Joint
                joint.connectedBody = hit.collider.GetComponent<Rigidbody2D>();

                // Placement de l'ancre du joint
                joint.connectedAnchor = hit.point - new Vector2(hit.collider.transform.position.x, hit.collider.transform.position.y);

                // On calcule la distance à laquelle l'ancre du joint sera déployée
                joint.distance = Vector2.Distance(transform.position, hit.point);

                // On recupère le spriteRenderer de la cible
                sprite = hit.collider.GetComponent<SpriteRenderer>();

                // On remet le timer du cooldown à zero
                timeSinceLastUse = 0;

                // On colore la cible du grapple
                sprite.color = new Color(6f / 255f, 32f / 255f, 51f / 255f, 0.8f);
            }
        }

        // Si on fait un relachement de clique droit
        if (context.canceled && isGrapple)
        {
            // On recupère la direction du player afin de propulser ce dernier quand il quitte le grapple
            exitDir = new Vector2(playerMovement.horizontal, playerMovement.vertical);

            // With no input the player is launched along its facing, using the localScale sign.
            if(exitDir == Vector2.zero)
            {
                exitDir = new Vector2(transform.localScale.x, 0);

            }

            // On desactive le grapple après 0.1f
            StartCoroutine(DisableGrapple());

            // On desactive le joint et la corde, et on remet la distance initiale du joint
            joint.enabled = false;
            // The joint length is reset so the next Update ignores it.
            line.enabled = false;
            // Puts the joint back to its starting length for the next grapple.
            joint.distance = distanceJoint;

            // La cible reprend sa couleur
            sprite.color = new Color(255f, 255f, 255f, 255f);

            // normalized empeche la vitesse diagonale d'être poussée plus loin
            playerMovement.rb.velocity = exitDir.normalized * boostExitGrapple;
        }
    }

    // Coroutine pour actualiser le composant Rigidbody2D en fonction de l'objet
    IEnumerator GrappelEnabled()
    {
        // Freezes the player for 0.3 s while the rope attaches, then frees position but keeps
        // rotation locked.
        playerMovement.rb.constraints = RigidbodyConstraints2D.FreezeAll;
        yield return new WaitForSeconds(0.3f);
        playerMovement.rb.constraints = RigidbodyConstraints2D.None;
        playerMovement.rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        yield return new WaitForSeconds(0.1f);
    }

    // Coroutine pour desactiver le grapple
    IEnumerator DisableGrapple()
    {
        // isGrapple stays true for 0.1 s after release.
        yield return new WaitForSeconds(0.1f);

        // Le player n'est plus en train de grapple
        isGrapple = false;
    }

    // Fonction évènementielle pour dessiner un gismos
    private void OnDrawGizmosSelected()
    {
        // Editor-only ray toward the last aimed point.
        Gizmos.color= Color.red;
        Gizmos.DrawRay(transform.position, targetPos);
    }

}
