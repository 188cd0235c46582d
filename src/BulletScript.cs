/*
 * Moves a bullet sideways each frame at directionValue times speed per second. It destroys the
 * bullet once its world x passes 500 or -500, or when its trigger touches a collider tagged
 * Platform.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public DirectionData.Direction direction;
    public float directionValue = 1.0f;
    public float speed = 10.0f;

    void Update()
    {
        // The spawner sets directionValue to -1 or 1, so its sign picks the side: with -1 and
        // speed 10, the bullet moves 10 units left per second in its own space.
        transform.Translate((directionValue * speed) * Vector3.right * Time.deltaTime);

        if (this.transform.position.x > 500f || this.transform.position.x < -500f)
        {
            Destroy(this.gameObject);
        }

        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        print(other.gameObject.name+"HELLO 1");
        if(other.CompareTag("Platform")){
            Destroy(this.gameObject);
    
        }
    }

    private void OnCollisionEnter2D(Collision2D other) {
        print(other.gameObject.name+"HELLO");
    }
}
