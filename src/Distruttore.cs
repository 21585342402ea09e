/*
 * Removes this object when it collides with a collider tagged Distruttore.
 */
using UnityEngine;

public class Distruttore : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "Distruttore")
        {
        Destroy(gameObject);        
        }            
    }
}
