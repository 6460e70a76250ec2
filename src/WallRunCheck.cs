/*
 * Raises a flag while a collider tagged Player is inside this trigger, and exposes the most
 * recently awoken component as a static instance.
 */
using UnityEngine;

public class WallRunCheck : MonoBehaviour
{
    public bool _wallRunCheck=false;
    public static WallRunCheck instance;
    private void Awake() {
        if (instance != null)
        {
            Debug.Log("Plus d'une instance de WallRunCheck dans la sc?ne!");
        }
        instance = this;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player")) 
        {
            _wallRunCheck = true;
            Debug.Log("Player Enter");
   
        }
        
    }
     private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Any Player-tagged collider leaving clears the flag, even if another is still inside.
            _wallRunCheck = false;
            Debug.Log("Player Exit");
   
        }
        
    }
}
