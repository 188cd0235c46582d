/*
 * Spawns objectToShoot at this enemy's position every intervalPeriod seconds and parents it here.
 * Each shot's BulletScript gets speeds as its speed and a directionValue sign from
 * BulletDirection: -1 for Left, 1 for Right.
 */
using UnityEngine;
[SerializeField]
public class DirectionData
{
    public enum Direction { Left, Right }
}

public class ShooterEnemy : MonoBehaviour
{
    [SerializeField] GameObject objectToShoot;
    [SerializeField] float speeds = 0f;
    [SerializeField] float intervalPeriod = 0;
    public DirectionData.Direction BulletDirection;
   

    void Start()
    {
        // The first shot also waits intervalPeriod, so with 2 the enemy first fires at two
        // seconds.
        Invoke("Shoot", intervalPeriod);        
    }

    void Shoot() {
        GameObject newGameObject = Instantiate(objectToShoot, transform.position, Quaternion.identity);
        // Parenting keeps the spawn position but makes the bullet move along with the shooter
        // afterwards.
        newGameObject.transform.SetParent(this.transform);
        newGameObject.GetComponent<BulletScript>().speed = speeds;
        if(BulletDirection == DirectionData.Direction.Left)
        {
            newGameObject.GetComponent<BulletScript>().directionValue = -1.0f;
        }

        if(BulletDirection == DirectionData.Direction.Right)
        {
            newGameObject.GetComponent<BulletScript>().directionValue = 1.0f;
        }
        
        // Rescheduling itself turns the single Invoke into a repeating timer that lasts until the
        // object is destroyed.
        Invoke("Shoot", intervalPeriod);
    }
}
