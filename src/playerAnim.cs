using UnityEngine;

/// <summary>
/// Plays animator states by name and skips a repeat of the current one.
/// </summary>
[RequireComponent(typeof(Animator))]
public class playerAnim : MonoBehaviour 
{
    // Etats des animations du player
    #region
    public const string PLAYER_IDLE = "Idle_Ange";
    public const string PLAYER_RUN = "Run_Ange";
    public const string PLAYER_STOP_RUN = "Run_Stop_Ange";
    public const string PLAYER_JUMP = "Jump_Ange";
    public const string PLAYER_FALL = "Fall_Ange";
    #endregion
    private Animator animator;
    private string currentState;
    
    /// <summary>
    /// The last instance to wake is kept.
    /// </summary>
    public static playerAnim instance;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("Plus d'une instance de playerAnim dans la scene!");
        }
        instance = this;
    }


    void Start()
    {
        // On recupère le controller d'animations
        animator = GetComponent<Animator>();
    }

    // Méthode permettant de differencier les changements d'états
    public void ChangeAnimationState(string newState)
    {

        // Si l'état actuel est le même que le state donné par la fonction, on arrête la fonction
        if (currentState == newState) { return; }

        // Sinon le state actuel est update
        animator.Play(newState);
        // The state is stored only after Play, so asking for the same state again does nothing.
        currentState = newState;
    }

}
