/*
 * When an object tagged Player enters this trigger, moves it to bindedChannel through
 * CharacterControl.pInstance.PortalTeleport. The destination's CircleCollider2D is switched off
 * first and flipped back one second later, keeping that collider off while the player arrives.
 */
using UnityEngine;
public class PortalObject : MonoBehaviour
{
    public GameObject bindedChannel;

    private void OnTriggerEnter2D(Collider2D other)
     {
         print("Portal active");
        if(other.gameObject.CompareTag("Player")){
            print("Portal active");
        // Disabled before the teleport so the player's arrival inside the destination collider
        // does not set it off at once.
        bindedChannel.GetComponent<CircleCollider2D>().enabled = false;
        CharacterControl.pInstance.PortalTeleport(bindedChannel.transform);
        Invoke("ToggleCollider2D", 1f);
        }

     }
     
     /// <summary>
     /// Toggles rather than sets; after the disable above, this turns the collider back on.
     /// </summary>
     private void ToggleCollider2D() {
        bindedChannel.GetComponent<CircleCollider2D>().enabled= !bindedChannel.GetComponent<CircleCollider2D>().enabled;
     }

}
