using UnityEngine;

/// <summary>
/// Adds a Monster entry to the asset creation menu.
/// </summary>
[CreateAssetMenu(fileName = "New Monster", menuName = "Monster")]
public class Monster : ScriptableObject
{
    // Nom des monstres
    public new string name;

    // Description des monstres
    public string description;

    // Apparence des monstres
    public Sprite artwork;

    // Dégats des monstres
    public int attack;

    // Points de vie des monstres
    public int health;

    /// <summary>
    /// Fields are joined with no separators before the labels.
    /// </summary>
    public void Print()
    {
        Debug.Log(name + ": " + description + "Damage: " + attack.ToString() + "health: " + health.ToString());
    }
}
