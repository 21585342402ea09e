/*
 * Destroys the Distruggi object when a player collider whose polarity tag matches positivo enters
 * this trigger.
 */
using UnityEngine;

public class Eliminatore : MonoBehaviour
{
  public bool positivo = true;
  public GameObject Distruggi;
  void OnTriggerEnter2D(Collider2D col)
  {
    if (col.tag == "PlayerPositivo" && positivo) {
      Destroy(Distruggi);
    }
    if (col.tag == "PlayerNegativo" && !positivo) {
      Destroy(Distruggi);
    }
  }
}
