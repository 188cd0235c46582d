using UnityEngine;

/// <summary>
/// The player: walks along x as the on-screen buttons set UiManager.horizontal, and is moved by
/// portals.
/// </summary>
public class CharacterControl : MonoBehaviour
{
    public static CharacterControl pInstance;
    [SerializeField] float speed = 5f;

    void Awake()
    {

        if (pInstance == null)
        {
            pInstance = this;
        }
    }

    void Update()
    {
        transform.Translate((UiManager.horizontal * speed) * Vector3.right * Time.deltaTime);
    }

    public void PortalTeleport(Transform target)
    {
        transform.position = target.position;
    }
}
