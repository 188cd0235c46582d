/*
 * Deactivates its object timer seconds after each enable; disabling earlier cancels the pending
 * deactivation.
 */
using UnityEngine;

public class PoolingDestroyer : MonoBehaviour
{
    public float timer;

    private void OnEnable()
    {
        Invoke("Destroy", timer);
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
