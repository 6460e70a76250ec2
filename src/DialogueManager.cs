using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Single scene-wide dialogue box; triggers reach it through instance.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public TMP_Text dialogueText; // Texte de la boîte de dialogue
    public static DialogueManager instance;
    public GameObject panelDialogue;
    private Queue<string> sentences; // File d'attente pour stocker les phrases de l'IA
    private void Awake()
    {
        // A second manager keeps the first as instance and never builds its own queue.
        if (instance != null)
        {
            Debug.LogWarning("Il y a déja une instance de DialogueManager dans la scène");
            return;
        }
        // The queue is built only on the instance that registers, so StartDialogue needs Awake to
        // have run first.
        instance = this;




        // Initialisation de la file d'attente
        sentences = new Queue<string>();
    }

    // Méthode appelée pour démarrer le dialogue de l'IA

    public void StartDialogue(Dialogue dialogue)
    {
        // Effacer la file d'attente pour le nouveau dialogue
        sentences.Clear();

        // Ajouter chaque phrase de l'IA dans la file d'attente
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        // Afficher la première phrase
        DisplayNextSentence();

        // The next sentences are shown by DisplayNextSentence, called by the panel's Continue button.
        panelDialogue.SetActive(true);
    }



    // Affiche la prochaine phrase de l'IA
    public void DisplayNextSentence()
    {
        // Plus de phrase : le dialogue se termine
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        // Récupérer la prochaine phrase dans la file d'attente et l'afficher dans la boîte de dialogue
        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
    }

    // Met fin au dialogue de l'IA
    public void EndDialogue()
    {
        panelDialogue.SetActive(false);
        Debug.Log("fin du dialogue");
    }
}
