/*
 * Throws balls from the pitcher's position: Start throws the first, and each StartTime call waits
 * one second, resets the backgrounds, clears the hit flag and launches a copy of ballPrefab at
 * throwVelocity.
 */
using System.Collections;
using UnityEngine;

public class ThrowControl : MonoBehaviour
{
    public static ThrowControl instance;

    public GameObject ballPrefab;
    public Vector2 throwVelocity;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    //First throw
    void Start()
    {
        StartTime();
    }

    //Throw a new ball after a short delay
    public void StartTime()
    {
        StartCoroutine(ThrowBall());
    }

    IEnumerator ThrowBall()
    {
        yield return new WaitForSeconds(1f);
        GameController.instance.ResetBGsPositions();
        // The flag is cleared before the new ball exists, so a hit on it counts.
        CollisionDetector.ballCollided = false;
        GameObject ball = Instantiate(ballPrefab);
        ball.transform.position = transform.position;
        ball.GetComponent<Rigidbody2D>().velocity = throwVelocity;
    }
}
