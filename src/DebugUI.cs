/*
 * Shows a live debug readout of the player's velocity, frame rate, screen size, refresh rate,
 * slow-motion duration and time scale, rebuilt each frame into one text element; an input callback
 * reveals the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;

public class DebugUI : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;
    private float fps;
    [SerializeField] TMP_Text textDebug;
    [SerializeField] private GameObject panelDebugUi;
    private int screenSizeW;
    private int screenSizeH;
    private int refreshRate;
    void Start()
    {
        // Screen size and refresh rate are captured once here, so later resizes are not reflected
        // in the readout.
        screenSizeW = Screen.width;
        screenSizeH = Screen.height;
        refreshRate = Screen.currentResolution.refreshRate;
        Debug.Log(Screen.currentResolution.refreshRate);
    }
    void Update()
    {
        // This is the rate for this frame alone: a deltaTime of 0.016 s gives 62.5.
        fps = 1f / Time.deltaTime;
        float velocityRbX = rb.velocity.x;
        float velocityRbY = rb.velocity.y;
        textDebug.text = "Velocity X :  " + velocityRbX.ToString("f3") + "\nVelocity Y :  " + velocityRbY.ToString("f3") + "\nfps :  " + fps.ToString("f2") + "\nScreen size :  " + screenSizeW+"x"+screenSizeH + "\nRefresh rate :  " + refreshRate + "\nSlowmotion : " + PlayerMovement.instance.slowmotionDuration + "\nTime scale : "+Time.timeScale;
    }
    public void DebugUIActive(InputAction.CallbackContext context)
    {
        panelDebugUi.SetActive(true);
        
    }
}
