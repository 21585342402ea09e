/*
 * Adds puntig to RandomG's score when the player touches it. Plain pickups need the matching
 * polarity tag and stay in place. Power-ups accept either polarity, may spawn txt and destroy
 * themselves.
 */
using UnityEngine;

public class PuntiAgg : MonoBehaviour
{
  public int puntig = 10;
  public bool positivo = true;
  public GameObject txt;
  public bool PowerUp;
  private RandomG _random;
    // Start is called before the first frame update
    void Start()
    {
      _random = GameObject.FindGameObjectWithTag("RandomGame").GetComponent<RandomG>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
      if (!PowerUp)
        {
          if (col.tag == "PlayerPositivo" && positivo)
          {
              _random.punteggio = _random.punteggio + puntig;
          }
          if (col.tag == "PlayerNegativo" && !positivo)
          {
              _random.punteggio = _random.punteggio + puntig;
          }
        }
        else if (col.tag == "PlayerPositivo" || col.tag == "PlayerNegativo" && PowerUp)
        {
          // This branch runs only with PowerUp true, so either player tag reaches it.
          if (txt != null) Instantiate(txt,transform.position,transform.rotation);
          _random.punteggio = _random.punteggio + puntig;
          Destroy(gameObject);
        }
    }
}
