/*
 * Moves a sprite layer with the camera at the fraction parallaxEffect, and shifts its anchor one
 * sprite width whenever the camera gets that far ahead or behind, so the layer repeats.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private float length, startpos;
    public GameObject cam;
    public float parallaxEffect;

    void Start()
    {
        startpos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    void FixedUpdate()
    {
        float temp = (cam.transform.position.x * (1 - parallaxEffect));
        float dist = (cam.transform.position.x * parallaxEffect);

        transform.position = new Vector3(startpos + dist, transform.position.y, transform.position.z);

        // With startpos 0, width 20 and effect 0.5, a camera at 50 gives temp 25, so startpos
        // becomes 20.
        if (temp > startpos + length)
        {
            startpos += length;
        }
        else if (temp < startpos - length)
        {
            startpos -= length;
        }
    }
}
