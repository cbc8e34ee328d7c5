using UnityEngine;

public class BallController : MonoBehaviour
{
    public static BallController instance;

    private Rigidbody2D body;
    private bool stopped;

    void Awake()
    {
        //Each new ball becomes the instance
        instance = this;
        body = GetComponent<Rigidbody2D>();
    }

    //Thrown ball at rest: score the hit or count a miss, once per ball
    void Update()
    {
        if (body.IsSleeping() && !stopped)
        {
            stopped = true;
            if (CollisionDetector.ballCollided)
            {
                GameController.instance.SetBestScore();
            }
            else
            {
                GameController.instance.missCount++;
                GameController.instance.UpdateLife();
                if (GameController.instance.missCount < 3)
                    GameController.instance.NewBall();
            }
        }
    }
}
