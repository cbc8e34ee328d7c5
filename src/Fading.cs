/*
 * Plays the fade animation on demand: FadeInFadeOut rewinds the Animator with Rebind and enables
 * it, so each call starts the fade over.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
    public static Fading instance;

    private Animator fadeAnim;

    void Awake()
    {
        if (instance == null)
            instance = this;
        fadeAnim = GetComponent<Animator>();
    }

    //Fade the screen out and in
    public void FadeInFadeOut()
    {
        fadeAnim.Rebind();
        fadeAnim.enabled = true;
    }
}
