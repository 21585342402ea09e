/*
 * A pickup that, on player contact, sets RandomG's double-score flag and speeds time tenfold;
 * GameManager restores normal speed after delayTx2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tempo : MonoBehaviour
{
  private RandomG _random;
  void Start()
  {
    _random = GameObject.FindGameObjectWithTag("RandomGame").GetComponent<RandomG>();
  }
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "PlayerPositivo" || col.tag == "PlayerNegativo")
        {
        _random.Tempx2 = true;
        Time.timeScale = 10;
        Destroy(gameObject);        
        }            
    }
}
