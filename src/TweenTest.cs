/*
 * Completed moves this object to world x = 0 over two seconds with a DOTween tween.
 */
using UnityEngine;
using DG.Tweening;

public class TweenTest : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    void Completed()
    {
        transform.DOMoveX(0,2);
    }
}
