using UnityEngine;

/// <summary>
/// Serializable so the sentences can be edited in the inspector on each DialogueTrigger.
/// </summary>
[System.Serializable]
public class Dialogue
{
    // Tableau de phrases de dialogue que l'IA peut dire
    [TextArea(3, 10)]
    public string[] sentences;
}
