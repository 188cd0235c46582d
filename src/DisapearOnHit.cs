/*
 * Destroys its own object m_TimeOut seconds after it collides with a collider tagged
 * DestroyPlatform.
 */
using UnityEngine;

public class DisapearOnHit : MonoBehaviour
{
    [SerializeField] private float m_TimeOut;

    public void DestroyTheObject()
    {
        
            // Invoke finds DestroyNow by its string name, so this string must change if that
            // method is renamed.
            Invoke("DestroyNow", m_TimeOut);
        
                    
    }

    void DestroyNow() {
        DestroyObject(this.gameObject);
    }

    private void OnCollisionEnter2D(Collision2D other) {
        print("ENTERED");
        if(other.collider.CompareTag("DestroyPlatform")){
            DestroyTheObject();
        }
    }
}
