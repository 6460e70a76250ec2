using UnityEngine;

/// <summary>
/// Shows the dialogue once per entry of the player and hides it on exit.
/// </summary>
public class DialogueTrigger : MonoBehaviour
{
    // Les dialogues à afficher
    public Dialogue dialogue;

    // Le panel de dialogue
    [SerializeField]
    private GameObject dialoguePanel;
    // Le sign actuel
    [SerializeField]
    private GameObject currentSignboard = null;
    // Booléen pour vérifier si un signe est en range
    public bool isInRange;
    // Booléen pour vérifier si c'est la première fois que le joueur rentre dans le trigger
    public bool canshow = true;

    /// <summary>
    /// Clears currentSignboard even if the inspector set one; it is only set on player entry.
    /// </summary>
    private void Awake()
    {
        // Aucun currentSign au départ
        currentSignboard = null;
    }

    private void Start()
    {
        // Le panel de dialogue est désactivé au départ
        dialoguePanel.SetActive(false);
    }

    /// <summary>
    /// The dialogue starts in Update, not in the trigger callback, so it opens one frame after
    /// entry.
    /// </summary>
    private void Update()
    {
        // Si un sign est dans le trigger et c'est la première fois
        if (isInRange && canshow)
        {
            // Afficher le dialogue
            TriggerDialogue();
            // Le trigger sera appelé qu'une seule fois
            canshow = false;
        }
    }

    // Si le player rentre dans la zone de dialgue d'un sign
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Si le collider est un player
        if(col.CompareTag("Player"))
        {
            // Le player est dans la bounding box d'un sign
            isInRange = true;
            // Le sign est le current sign
            currentSignboard = transform.GetChild(0).gameObject;
            // Le dialoguePanel se développe à côté du sign
            dialoguePanel.transform.position = currentSignboard.transform.position;
        }
    }

    // Si le player sort de la bounding box du sign
    private void OnTriggerExit2D(Collider2D other)
    {
        // Si le player sort du box
        if (other.CompareTag("Player"))
        {
            // Il n'y a plus de sign à signaler
            currentSignboard = null;
            // Le player est sorti de la bounding box
            isInRange = false;

            // On ferme le dialoguePanel
            DialogueManager.instance.EndDialogue();
            // Re-arms the trigger, so walking back in shows the dialogue again.
            canshow = true;
        }
    }

    // La méthode pour afficher les dialogues sur le dialoguePanel
    private void TriggerDialogue()
    {
        // Needs a DialogueManager in the scene; instance is null otherwise.
        DialogueManager.instance.StartDialogue(dialogue);
    }
}
