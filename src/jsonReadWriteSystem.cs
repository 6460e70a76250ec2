using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.IO;

// Système pour écrire et lire les données JSON des réglages
public class jsonReadWriteSystem : MonoBehaviour
{
    public AudioMixer audioMixer; // Mélangeur audio pour ajuster le volume
    

    // Méthode appelée au démarrage pour charger les réglages depuis le fichier JSON
    void Start()
    {
        // The settings file lives under Application.dataPath, the same path SaveToJson writes to.
        if (File.Exists(Application.dataPath + "/SettingsDataFile.json")) // Si le fichier de réglages existe
        {
            LoadFromJson(); // Charger les réglages depuis le fichier JSON
        }
        else if (!File.Exists(Application.dataPath + "/SettingsDataFile.json") && Application.targetFrameRate == -1)
        {
            // With no saved settings and no frame cap set yet, the cap follows the screen's
            // current refresh rate.
            Application.targetFrameRate = Screen.currentResolution.refreshRate;
        }
        Debug.Log(Application.targetFrameRate);

    }

    // Méthode pour sauvegarder les réglages en JSON dans un fichier
    public void SaveToJson()
    {
        // Convertir les réglages du son et de la résolution en format JSON
        string json = JsonUtility.ToJson(new settingsData
        {
            volume = menuSettings.instance.slidervolume.value,
            vsyncActive = QualitySettings.vSyncCount,
            valueHz = menuSettings.instance.dropdownRefreshRate.value,
        }, true);

        // Écrire le fichier JSON avec les données
        File.WriteAllText(Application.dataPath + "/SettingsDataFile.json", json);
    }

    // Méthode pour charger les réglages depuis le fichier JSON
    public void LoadFromJson()
    {
            // Lire le fichier JSON et en extraire les données
            string json = File.ReadAllText(Application.dataPath + "/SettingsDataFile.json");
            // Fields missing from the file keep their defaults, so valueHz falls back to 0 and the
            // cap to 30.
            settingsData settings = JsonUtility.FromJson<settingsData>(json);
            // The value is written as-is to the exposed "volume" mixer parameter, so it must
            // already be in the mixer's units.
            audioMixer.SetFloat("volume", settings.volume);

        // vsync

        if (settings.vsyncActive == 1)
        { QualitySettings.vSyncCount = 1; }
        else
        { QualitySettings.vSyncCount = 0; }

        // refresh rate
        {
            // valueHz is the refresh-rate dropdown index; index 2 gives a 75 frame cap. Any other
            // index leaves the cap unchanged.
            if (settings.valueHz == 0) // 30
            { Application.targetFrameRate = 30; }
            if (settings.valueHz == 1) // 60
            { Application.targetFrameRate = 60; }
            if (settings.valueHz == 2) // 75
            { Application.targetFrameRate = 75;}
            if (settings.valueHz == 3) // 144
            { Application.targetFrameRate = 144; }
            if (settings.valueHz == 4) // 240
            { Application.targetFrameRate = 240; }

        }
    }   
}

// Classe pour stocker les données de réglages à sauvegarder
[System.Serializable]
public class settingsData
{
    /// <summary>
    /// Stores QualitySettings.vSyncCount; loading treats 1 as on and every other value as off.
    /// </summary>
    public int vsyncActive;
    public int valueHz;
    public float volume;


}
