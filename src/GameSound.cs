/*
 * Keeps the first GameSound as instance, along with its AudioSource and two clips; PlaySound plays
 * any clip once on that source, so sounds can overlap.
 */
using UnityEngine;

public class GameSound : MonoBehaviour
{
    public static GameSound instance;

    public AudioClip cheerSound;
    public AudioClip batUpgrade;
    private AudioSource audioSource;

    void Awake()
    {
        if (instance == null)
            instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    //Play the clip once
    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
