/*
 * Holds a teleporter's destination transform for PlayerTeleport to read.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    [SerializeField] private Transform destination;
    public Transform GetDestination()
    {
        return destination; 
    }
 
}
