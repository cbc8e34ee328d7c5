using UnityEngine;

public class CameraFollowNew : MonoBehaviour
{
    public static CameraFollowNew instance;

    public Transform target;
    private Vector3 startPosition;

    void Awake()
    {
        if (instance == null)
            instance = this;
        startPosition = transform.position;
    }

    //Follow the hit ball along x; back at the start without one
    void LateUpdate()
    {
        if (target != null)
            transform.position = new Vector3(target.position.x, startPosition.y, startPosition.z);
        else
            transform.position = startPosition;
    }
}
