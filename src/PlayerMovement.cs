using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Runs all player movement: run, jump with coyote time and buffer, double jump, wall slide, wall
/// jump, wall run, dash and the slow-motion gauge.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    // Les attributes liés à la vitesse de déplacement
    #region Déplacements
    [SerializeField]
    private float maxRunSpeed = 5f;
    /// <summary>
    /// Declared but never read in this class.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private bool isFacingRight = true;
    /// <summary>
    /// Horizontal & Vertical
    /// </summary>
    [Header("Basic Movement")]
    public int speed;
    [HideInInspector]public float horizontal;
    [HideInInspector] public float vertical;
    [SerializeField]
    private float movementAcceleration;
    [SerializeField]
    private float linearDrag;
    [SerializeField]
    private float airLinearDrag;
    private float coyoteTimeCounter = 0;
    private float jumpBufferCounter = 0;
    #endregion


    #region Jump
    [Header("Jump")]
    public float jumpPower;
    public float doubleJumpingPower = 12f;
    [SerializeField]
    private float jumpDir;
    private bool doubleJump;
    public bool isJumping;
    [SerializeField]
    private float fallMultiplier = 8f;
    [SerializeField]
    private float lowJumpFallMultiplier = 5f;
    private float coyoteTime = 0.2f;
    private float jumpBufferTime = 0.2f;
    #endregion


    #region Method Property 

    /// <summary>
    /// True when the input points away from the way the player faces.
    /// </summary>
    private bool flip => isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f;
    /// <summary>
    /// True when the input opposes the current horizontal velocity; ground drag then brakes.
    /// </summary>
    private bool changingDirection => (rb.velocity.x > 0f && horizontal < 0f) || (rb.velocity.x < 0f && horizontal > 0f);

    #endregion

    #region Dashing
    [Header("Dashing")]
    public float dashingVelocity;
    public float dashingTime;
    private Vector2 dashingDir;
    public bool isDashing;
    public bool canDash;
    #endregion


    #region WallSlide & WallJump
    [Header("Wall slide & Wall jump")]
    private bool isWallSliding;
    private bool isWallJumping;
    private bool canWallJump;
    public float wallSlidingSpeed;
    private float wallJumpingDirection;
    /// <summary>
    /// Wall-jump grace period after leaving a slide, in seconds.
    /// </summary>
    private float wallJumpingTime = 0.2f;
    private float wallJumpingCounter;
    /// <summary>
    /// How long the wall jump overrides normal movement.
    /// </summary>
    private float wallJumpingDuration = 0.4f;
    public Vector2 wallJumpingPower = new Vector2(8f, 16f);
    #endregion


    #region SlowMotion
    [Header("Slowmotion")]
    public TimeManager timeManager;
    [SerializeField]
    private bool slowmotionEnabled = false;
    public float slowmotionDuration;
    #endregion
    

    #region WallRun
    [Header("WallRun")]
    public bool isWallRunning;
    public float slip;
    public float wallRunSpeed;
    public float tempWallRunSpeed;
    private bool recoveryWallRunSpeed = false;
    [SerializeField]
    private Transform wallcheck;

    [SerializeField]
    public LayerMask wallLayer;

    /// <summary>
    /// Wall run needs the WallRunCheck contact and full horizontal input; an analog stick below 1
    /// never qualifies.
    /// </summary>
    public bool wallRunCheck_Horizontal => WallRunCheck.instance._wallRunCheck && Mathf.Abs(horizontal) == 1;
    #endregion


    #region Component
    [Header("Component")]
    public ParticleSystem dust;
    [SerializeField]
    public SpriteRenderer _spriteRenderer;
    [SerializeField]
    public Rigidbody2D rb;
    [SerializeField]
    private Transform groundCheck;
    [SerializeField]
    private LayerMask groundLayer;
    [SerializeField]
    private Animator anim;

  
    public static PlayerMovement instance;

    #endregion


    /// <summary>
    /// The last instance to wake wins; other scripts reach the player through instance.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("Plus d'une instance de Movement dans la scène!");
        }
        instance = this;
    }

    /// <summary>
    /// The gauge maximum is the starting slowmotionDuration. Pickups cap the gauge at 2.5, so the
    /// maximum should not exceed that.
    /// </summary>
    private void Start()
    {
        // Initialisation du timer avec le temps maximum
        timeManager.SetMaxTimer(slowmotionDuration);
        // On met la valeur de la wallrunspeed en stock
        tempWallRunSpeed = wallRunSpeed;

    }
    void Update()
    {
        // Valeur absolue de la vitesse de l'objet
        float playerSpeed = Mathf.Abs(rb.velocity.x);

        // La transition d'états pour animer
        anim.SetFloat("speed", playerSpeed);

        // Si le player est au sol
        if (IsGrounded())
        {
            Flip();

            // Touching ground resets speed and the dash, and restarts coyote time.
            speed = 8;
            jumpDir = 0;

            canDash = true;

            // Activation du coyote time
            coyoteTimeCounter = coyoteTime;

            // Un saut demandé juste avant l'atterrissage part maintenant
            if (jumpBufferCounter > 0)
            {
                Jump(default);
            }
        }
        else
        {
            // Counts down while airborne; jumps are allowed while it is above zero.
            coyoteTimeCounter -= Time.deltaTime;
            // Le jump buffer décompte aussi chaque frame en l'air
            jumpBufferCounter -= Time.deltaTime;
        }

        // Si le player n'a pas le slowmotion et que le temps déscend
        {

            // With slow motion off, time returns to normal and the gauge shows the remaining
            // amount without refilling.
            if (!slowmotionEnabled)
            {
                // On revient à du temps réel
                timeManager.Realtime();

                // On met à jour le timer en temps réel
                timeManager.SetTimer(slowmotionDuration);
            }
            else
            {
                // On décrémente la durée 
                slowmotionDuration -= Time.deltaTime;
                // On clamp pour pas dépasser 2.5f
                slowmotionDuration = Mathf.Clamp(slowmotionDuration, 0f, 2.5f);

                // On met à jour le timer en réel 
                timeManager.SetTimer(slowmotionDuration);
            }

            // Running out of the gauge ends slow motion; the next frame starts returning to real
            // time.
            if (slowmotionDuration == 0f)
            {
                slowmotionEnabled = false;
            }
        }

        // Si le player colle le mur en étant en l'air
        if (wallRunCheck_Horizontal)
        {
            // Speed drains by deltaTime each frame but never below 1, and grounding restores it.
            // With 6 it would drop to 5 after about one second.
            recoveryWallRunSpeed = true;
            wallRunSpeed = Mathf.Clamp(wallRunSpeed, 1, float.MaxValue) - Time.deltaTime;
        }
        else if (IsGrounded() && recoveryWallRunSpeed)
        {
            wallRunSpeed = tempWallRunSpeed;
            // On empeche l'if d'être repassé par l'instruction
            recoveryWallRunSpeed = false;
        }

        Debug.Log("gravity scale: " + rb.gravityScale);



        // Runs every frame, even during a grapple, which also calls WallSlide.
        WallSlide();
        WallJump();
    }

    // Méthode FixedUpdate() appelée à chaque pas de physique
    private void FixedUpdate()
    {

        // A wall jump or wall run owns the velocity, so normal movement, drag and fall gravity are
        // skipped.
        if (!isWallJumping && !isWallRunning)
        {
            MovePlayer();
            if (IsGrounded())
            {
                ApplyLinearDrag();
            }
            else
            {
                ApplyAirLinearDrag();
                FallMultiplier();
            }

        }
        WallRun();

    }


    private void MovePlayer()
    {
        rb.AddForce(new Vector2(horizontal, 0f) * movementAcceleration);


        // Clamps only the horizontal speed, keeping the sign; vertical velocity is unchanged.
        if (Mathf.Abs(rb.velocity.x) > maxRunSpeed)
        {
            rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * maxRunSpeed, rb.velocity.y);
        }
    }

    // feeling de la gravité
    private void ApplyLinearDrag()
    {

        // Brakes on the ground when the input is weak or reversed; otherwise there is no drag.
        if (Mathf.Abs(horizontal) < 0.4f || changingDirection)
        {
            rb.drag = linearDrag;
        }
        else
        {
            rb.drag = 0f;
        }
    }

    // feeling de la gravité dans les airs
    private void ApplyAirLinearDrag()
    {
        rb.drag = airLinearDrag;
    }

    void FallMultiplier()
    {
        // Raises gravity on the way down and on the way up, and uses 1 at rest.
        if(!isWallRunning)
        {
            if (rb.velocity.y < 0)
            {
                // force de descente
                rb.gravityScale = fallMultiplier;
            }
            else if (rb.velocity.y > 0)
            {
                // force de petite montée
                rb.gravityScale = lowJumpFallMultiplier;
            }
            else
            {
                rb.gravityScale = 1f;
            }
        }
    }

    void CreateDust()
    {
        dust.Play();
    }

    // wallrun horizontal
    void WallRun()
    {
        // Si le player wallrun horizontal
        if (wallRunCheck_Horizontal)
        {
            isWallRunning = true;
            rb.drag = 0;
            rb.gravityScale = 0f;
            // Gravity is off and vertical speed is slip scaled by deltaTime, so the player barely
            // drifts.
            rb.velocity = new Vector2(wallRunSpeed * horizontal, slip * Time.deltaTime);
        }
        else
        {
            isWallRunning = false;
        }
    }

    void WallJump()
    {
        // Si le player slide
        if (isWallSliding)
        {
            // Le player n'est plus en train de walljump
            isWallJumping = false;
            // La direction est la direction où le srpite regarde
            wallJumpingDirection = -transform.localScale.x;
            // The wall-jump window restarts while sliding and runs down once the slide ends.
            wallJumpingCounter = wallJumpingTime;

            // Cancels a pending StopWallJumping from an earlier wall jump.
            CancelInvoke(nameof(StopWallJumping));
        }
        else
        {
            // sinon le chrono des wallJump se déclenche
            wallJumpingCounter -= Time.deltaTime;
        }
    }

    private void StopWallJumping()
    {
        isWallJumping = false;
    }

    public void WallSlide()
    {
        // Si le player est à côté d'un mur et n'est pas au sol
        if (IsWalled() && !IsGrounded() && horizontal != 0)
        {
            // Vertical speed can fall no faster than wallSlidingSpeed, while upward speed is
            // unbounded.
            isWallSliding = true;

            // La vélocité de wallSlide n'est pas negative
            rb.velocity = new Vector2(rb.velocity.x, Mathf.Clamp(rb.velocity.y,-wallSlidingSpeed,float.MaxValue));

            // flip le wallslide
            _spriteRenderer.flipX = true;
        }
        else
        {
            isWallSliding = false;

            // unFlip le wallslide
            _spriteRenderer.flipX = false;
        }
    }

    // Coroutine pour arrêter le dash
    IEnumerator StopDashing()
    {
        yield return new WaitForSeconds(dashingTime);

        // On arrête de dash
        isDashing = false;
        // Turning the component back on restarts Update and FixedUpdate after the dash.
        PlayerMovement.instance.enabled = true;

        // On remet la gravité que le dash a desactivé
        rb.gravityScale = 2.2f;
        speed = 8;
    }

    // Méthode pour retourner le sprite dynamiquement
    public void Flip()
    {
        // Mirrors the whole transform; facing follows the localScale.x sign used by dash and wall
        // jump.
        if (flip)
        {
            isFacingRight = !isFacingRight;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }

    // Méthode pour vérifier que le player est au sol
    public bool IsGrounded()
    {
        // On retourne si OverlapCircle a touché un collider
        return Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundLayer);
    }

    // Méthode pour vérifier que le player est à côté d'un mur
    public bool IsWalled()
    {
        // On retourne si OverlapCircle a touché un collider
        return Physics2D.OverlapCircle(wallcheck.position, 0.2f, wallLayer);
    }

    // Méthode évènementielle pour dessiner un gismos et savoir où est la zone de groundCheck
    private void OnDrawGizmos()
    {
        // Shows the ground-check circle, same 0.2 radius as IsGrounded.
        Gizmos.DrawSphere(groundCheck.position, 0.2f);
    }

    // Méthode de saut appelé dans l'input system
    public void Jump(InputAction.CallbackContext context)
    {
        // Reinitialisation du doubleJump si le player est au sol
        if (IsGrounded())
        {
            // On the ground the double jump is not armed; the first jump arms it.
            doubleJump = false;
        }

        // Si le player appuie sur saut alors qu'il est dans les airs, on active le jump buffer pour le démarrer à nouveau automatiquement
        if (context.performed)
        {
            isJumping = true;
            // buffer set
            jumpBufferCounter = jumpBufferTime;
        }
        else // sinon on retire au jumpBuffer le temps écoulé
        {
            // Update also counts the buffer down every frame in the air.
            jumpBufferCounter -= Time.deltaTime;
        }

        // Si le jumpBuffer n'est pas à 0 c'est qu'on a appuyé sur saut pendant la « buffer window »
        if (jumpBufferCounter > 0)
        {
            // le player saute
            if (coyoteTimeCounter > 0f || doubleJump)
            {
                CreateDust();
                // The first jump uses jumpPower and arms doubleJump; the second uses
                // doubleJumpingPower and disarms it.
                rb.velocity = new Vector2(rb.velocity.x, doubleJump ? doubleJumpingPower : jumpPower);

                // jumpBufferCounter set sur zéro pour éviter que le buffer se réactive à plusieurs reprises
                jumpBufferCounter = 0;
                doubleJump = !doubleJump;
                jumpDir = horizontal;
            }
            // checker si isJump est true
            isJumping = false;
        }

        // petit saut
        if (context.canceled && rb.velocity.y > 0f)
        {
            // Releasing early halves upward speed and closes coyote time, so a tap gives a short
            // hop.
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
            coyoteTimeCounter = 0f;
        }

        // Saut depuis le mur
        if (context.started && wallJumpingCounter > 0f)
        {
            CreateDust();
            isWallJumping = true;
            canWallJump = true;
            // Pushes away from the wall; the facing is mirrored below if needed.
            rb.velocity = new Vector2(wallJumpingDirection * wallJumpingPower.x, wallJumpingPower.y);
            wallJumpingCounter = 0f;

            // Si le player est retourné dans la direction opposée
            if (transform.localScale.x != wallJumpingDirection)
            {
                // Il reprend une direction opposée à sa direction initiale du wallSlide
                isFacingRight = !isFacingRight;
                Vector3 localScale = transform.localScale;
                localScale.x *= -1f;
                transform.localScale = localScale;
            }
            // L'état de wallJump cesse après wallJumpingDuration
            Invoke(nameof(StopWallJumping), wallJumpingDuration);
        }

        // Releasing jump after a wall jump gives back the double jump.
        if (canWallJump && context.canceled)
        {
            // Reprendre le doublesaut quand le player lache car il a fait un walljump
            canWallJump = false;
            doubleJump = true;

        }

    }

    // Méthode pour les mouvements et l'ajout des particules lors d'un déplacement
    public void Move(InputAction.CallbackContext context)
    {
        // Les directions horizontales et verticales sont récupérées
        horizontal = context.ReadValue<Vector2>().x;
        // Dust plays on every move callback, including when the input is released.
        vertical = context.ReadValue<Vector2>().y;

        // Si le player s'est déplacé
        if (!isDashing)
        {
            CreateDust();
        }
    }

    // Méthode du dash
    public void Dash(InputAction.CallbackContext context)
    {
        // Si on fait un clique gauche et qu'on peut dash
        if (context.performed && canDash)
        {
            // Met a 0 le drag du Rigidbody2D pendant le dash
            rb.drag = 0;
            
            // The slide flip is cleared so the dash sprite is not mirrored.
            Flip();
            _spriteRenderer.flipX = false;

            canDash = false;
           

            isDashing = true;

            // Gravité = 0 pour éviter la chute du player pendant le dash dans les airs
            rb.gravityScale = 0f;

            // Permet au player de dash dans sa direction actuelle (même oblique), si le player ne se déplace pas, le dash avance, en fonction de son sprite
            dashingDir = new Vector2(horizontal, vertical);

            // Sans direction, le dash suit l'orientation du sprite
            if (dashingDir == Vector2.zero)
            {
                // With no input the dash goes along the facing direction.
                dashingDir = new Vector2(transform.localScale.x, 0f);
            }

            // Desactiver le script PlayerMovement
            PlayerMovement.instance.enabled = false;

            // Une coroutine pour arrêter le dash
            StartCoroutine(StopDashing());
        }


        // Pendant le dash, le player avance dans la direction voulu par le DashingDir
        if (isDashing)
        {
            // Velocity is set only inside input callbacks; while disabled, FixedUpdate keeps
            // normal movement from overriding it.
            rb.velocity = dashingDir.normalized * dashingVelocity;
            return;
        }
            
   
    }

    // Méthode de slow motion liée avec l'input system
    public void SlowMotion(InputAction.CallbackContext context)
    {
        // Si on fait un clique droit et qu'on a assez de temps
        if (context.performed && slowmotionDuration > 0)
        {
            // On lance le slow motion
            timeManager.DoSlowmotion();
            // on décrément le temps de slowmotionDuration dans un void Update

            // On met le booléen en true car le slowmo est activé et le temps decremente
            slowmotionEnabled = true;
        }
        else
        {
            // Sinon on remet le booléen indiquant que le temps ne decremente pas
            slowmotionEnabled = false;
        }
    }
}
