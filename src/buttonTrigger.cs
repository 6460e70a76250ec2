/*
 * Shows the selection image when the pointer enters a button and hides it, using zero alpha, when
 * the pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
public class buttonTrigger : MonoBehaviour
{
    public Image selectImage;
    public void PointerEnter()
    {
        selectImage.color = new Color(255,255,255,255);
        Debug.Log("Pointer enter");
    }
    public void PointerExit()
    {
        selectImage.color = new Color(255,255,255,0);
        Debug.Log("Pointer exit");
    }
}
