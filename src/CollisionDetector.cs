using System.Collections;
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
    public static CollisionDetector instance;
    public static bool ballCollided;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    //Swing the bat
    public void Fire()
    {
        StartCoroutine(Swing());
    }

    //The swing (first child) is on for a short time
    IEnumerator Swing()
    {
        GameObject swing = transform.GetChild(0).gameObject;
        swing.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        swing.SetActive(false);
    }

    //Ball hit: the camera follows it
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            ballCollided = true;
            CameraFollowNew.instance.target = collision.gameObject.transform;
        }
    }
}
