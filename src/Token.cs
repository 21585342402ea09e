/*
 * Adds one to the stored Token count when a player collider touches it, then removes itself.
 */
using UnityEngine;

public class Token : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "PlayerPositivo" || col.tag == "PlayerNegativo")
        {
        PlayerPrefs.SetInt("Token",PlayerPrefs.GetInt("Token") +1);
        Destroy(gameObject);        
        }            
    }
}
