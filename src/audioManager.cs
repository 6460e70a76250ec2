using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Loops the playlist forever: the first clip starts in Start, and each time playback stops the
/// next index plays, wrapping to zero.
/// </summary>
public class audioManager : MonoBehaviour
{
    public AudioClip[] playlist; // Tableau contenant les pistes musicales
    public AudioSource audioSource; // Composant AudioSource qui joue la musique
    private int musicIndex; // Index de la piste actuelle
    public Slider volumeSlider; // Slider pour ajuster le volume

    public AudioMixer audioMixer;

    // Méthode appelée au démarrage pour démarrer la musique automatiquement
    void Start()
    {
        // Needs at least one clip; an empty playlist throws here.
        audioSource.clip = playlist[0];
        audioSource.Play();
    }

    // Méthode appelée chaque frame pour vérifier si une chanson a fini avant d'en jouer une autre
    void Update()
    {
        if (!audioSource.isPlaying) // Vérifier si la piste a fini
        {
            PlayNextSong(); // Jouer la musique suivante
        }
    }

    // Méthode pour jouer la musique suivante
    void PlayNextSong()
    {
        // Wraps back to zero, so with three clips the index goes 0, 1, 2, 0.
        musicIndex = (musicIndex + 1) % playlist.Length; // Passer à la piste suivante de façon cyclique
        audioSource.clip = playlist[musicIndex]; // Mettre à jour la piste musicale
        audioSource.Play(); // Démarrer la lecture de la nouvelle piste
    }


}
