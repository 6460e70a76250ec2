/*
 * Shakes a Cinemachine camera by raising its noise amplitude, then counts down a timer in Update
 * that sets the amplitude back to zero; other code calls it through the static instance, and it
 * also shakes on its own while the player is dashing.
 */
using UnityEngine;

using Cinemachine;

public class ScreenShake : MonoBehaviour
{
    public static ScreenShake instance;

    [SerializeField] private float shakeIntensity = 5f;
    [SerializeField] private float shakeTime = 2f;

    [SerializeField] private CinemachineVirtualCamera vCam;
    private float time;

    private CinemachineBasicMultiChannelPerlin _cbmcp;

    private void Awake()
    {
        if(instance != null)
        {
            Debug.Log("Plus d'une instance de ScreenShake dans la scène!");
            
        }
        instance = this;
    }

    public void ShakeCamera()
    {
        vCam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = shakeIntensity;
        time = shakeTime;

    }
    void StopShake()
    {
        vCam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 0f;
        time = 0;

    }
    void Start()
    {
        StopShake();
    }
    void Update()
    {
        // Because the shake restarts on every frame of a dash, it ends shakeTime seconds after the
        // dash stops, which is 2 s by default.
        if (PlayerMovement.instance.isDashing)
        {
            ShakeCamera();
        }

        if (time > 0)
        {
            time -= Time.deltaTime;
            if (time <= 0f)
            {
                StopShake();
            }
        }
    }
}
