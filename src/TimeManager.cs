using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives Time.timeScale for slow motion and shows the gauge on a slider.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public Slider slider;

    // Set a custom timer
    public void SetMaxTimer(float timer)
    {
        // Sets the gauge to full.
        slider.maxValue = timer;
        slider.value = timer;
    }

    public void SetTimer(float timer)
    {
        // non-clamped, plus haut = timer plus haut
        slider.value = timer;
    }

    // float qui determine la "force de slow motion"
    public float slowdownFactor = 0.5f;
    // float qui determine la longeur temporelle du slow motion
    public float slowdownLenght = 2f;

    // Méthode pour le temps réel
    public void Realtime()
    {
        // cumul = (1 /2) * temps écoulé dans interval stable
        Time.timeScale += (1f / slowdownLenght) * Time.unscaledDeltaTime;

        // Force un float à rester dans une range comprise entre deux valeurs, plus petit ou plus grand que les range définies, le clamp force la variable à rester dans les deux ranges définies
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);
    }

    /// <summary>
    /// Sets timeScale to slowdownFactor and shortens the physics step to match; the clamp keeps
    /// timeScale between 0.5 and 1.
    /// </summary>
    public void DoSlowmotion()
    {
        // On influe le time scale en fonction du slowdownfactor
        Time.timeScale = slowdownFactor;

        // On empeche le time scale d'aller en dessous de 0.5f
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0.5f, 1f);

        // Une valeur de temps controle le rythme de rappel de la méthode FixedUpdate, avec un temps long les effets d'animations seront impactés
        Time.fixedDeltaTime = Time.timeScale / 50f;
    }
}
