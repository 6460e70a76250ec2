/*
 * Backs the settings menu: Start copies the current volume, resolution, full-screen, vsync and
 * frame-rate cap into its controls, and the public setters, meant for those controls' callbacks,
 * apply changes back to the audio mixer, screen and quality settings. The resolution list built in
 * Start is shared with SetResolutions by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;
using System.Linq;
public class menuSettings : MonoBehaviour
{
    public AudioMixer audioMixer;
    public TMP_Dropdown dropdownResolution;
    public TMP_Dropdown dropdownRefreshRate;
    public Slider slidervolume;
    public Toggle vsyncActive;
    public Toggle isFullScreen;
    Resolution[] resolutions;

    public static menuSettings instance;
    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("Plus d'une instance de menuSettings dans la sc?ne!");
        }
        instance = this;
    }
    void Start()
    {

        // Reads the exposed mixer parameter "volume" and shows it on the slider unchanged, in the
        // mixer's own units.
        audioMixer.GetFloat("volume", out float getVolume);
        slidervolume.value = getVolume;

        // Only width and height are copied, so Distinct merges modes that differ only in refresh
        // rate; for example, 1920x1080 at 60 Hz and at 144 Hz become one entry.
        resolutions = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height}).Distinct().ToArray();

        dropdownResolution.ClearOptions();
        int currentRefreshRate = Application.targetFrameRate;

        List<string> options = new List<string>();
        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                // Dropdown options are added in array order, so this index also selects the
                // matching resolution; if the current size is not listed, the first entry stays
                // selected.
                currentResolutionIndex = i;
            }

        }
        dropdownResolution.AddOptions(options);
        dropdownResolution.value = currentResolutionIndex;
        dropdownResolution.RefreshShownValue();

        isFullScreen.isOn = Screen.fullScreen;
        Debug.Log(isFullScreen.isOn);
        // This overrides the value just set: any mode other than Windowed counts as full screen.
        if (Screen.fullScreenMode == FullScreenMode.Windowed)
        {
            isFullScreen.isOn = false;
        }
        else
        {
            isFullScreen.isOn = true;
        }
        // vSyncCount values above 1 leave the toggle as it was.
        if (QualitySettings.vSyncCount == 1)
        {
            vsyncActive.isOn = true;
        }
        else if(QualitySettings.vSyncCount == 0)
        {
            vsyncActive.isOn = false;
        }
        // This index mapping must match SetRefreshRate: 30, 60, 75, 144, 240; any other cap, such
        // as the default of -1, leaves the dropdown unchanged.
        if(currentRefreshRate == 30)
        {
            dropdownRefreshRate.value = 0;
        }
        else if (currentRefreshRate == 60)
        {
            dropdownRefreshRate.value = 1;
        }
        else if (currentRefreshRate == 75)
        {
            dropdownRefreshRate.value = 2;
        }
        else if (currentRefreshRate == 144)
        {
            dropdownRefreshRate.value = 3;
        }
        else if(currentRefreshRate == 240)
        {
            dropdownRefreshRate.value = 4;
        }
    }
    void Update()
    {

    }
    public void SetVolume(float volume)
    {
        audioMixer.SetFloat("volume", volume);
    }
    public void SetFullScreen(bool isFullScreen)
    {
        if (isFullScreen)
        {
            Screen.fullScreen = true;
            Debug.Log("Full screen :" + isFullScreen.ToString());
        }
        else
        {
            Screen.fullScreen = false;
            Debug.Log("Full screen :" + isFullScreen.ToString());
        }
    }

    public void SetResolutions(int resolutionIndex)
    {
        // An index outside the array throws; the current full-screen state is kept.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        Debug.Log(resolution.width.ToString() + "x" + resolution.height.ToString());
    }
    public void SetVsync(bool isVsync)
    {
        if (isVsync)
        {
            QualitySettings.vSyncCount = 1;
            Debug.Log("Vsync :" + isVsync.ToString());
        }
        else
        {
            QualitySettings.vSyncCount = 0;
            Debug.Log("Vsync :" + isVsync.ToString() + QualitySettings.vSyncCount.ToString());
        }
    }

    /// <summary>
    /// Sets a frame-rate cap, not the monitor's refresh rate; indexes outside 0 to 4 change
    /// nothing.
    /// </summary>
    public void SetRefreshRate(int value)
    {
        if (value == 0)
        {
            Application.targetFrameRate = 30;
        }
        else if (value == 1)
        {
            Application.targetFrameRate = 60;
        }
        else if (value == 2)
        {
            Application.targetFrameRate = 75;
        }
        else if (value == 3)
        {
            Application.targetFrameRate = 144;
        }
        else if (value == 4)
        {
            Application.targetFrameRate = 240;
        }
    }
}
