using UnityEngine;

/// <summary>
/// Eases back and forth along the x axis between its start position and start plus limit.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
    public Transform farEnd;
    public float limit;
    Vector3 fromPosition; // From where should the platform should move (Palce from where platform should start moving)
    Vector3 toPosition; // To Where platform should move

    [Tooltip(" 2 is Normal speed , 10 is Slow")] public float secondsForOneLength = 2.0f;

    void Start() {
        fromPosition = transform.position; // 1st location is where we palce our platform in unity editor
        
        // A negative limit moves the platform to the left of where it was placed.
        toPosition = new Vector3(transform.position.x+limit,transform.position.y,transform.position.z);
    }

    void Update() {
        // PingPong gives a 0 to 1 to 0 ramp over two periods of secondsForOneLength; SmoothStep
        // eases each end, so one crossing takes secondsForOneLength seconds.
        transform.position = Vector3.Lerp( fromPosition ,toPosition, Mathf.SmoothStep(0f, 1f, Mathf.PingPong(Time.time / secondsForOneLength,1) ) );
    }
}
