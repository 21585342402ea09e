/*
 * Every delay seconds it rolls a weighted random pickup and creates it from Resources at one of
 * two spawn points, each chosen with equal chance.
 */
using UnityEngine;

public class RandomPawerUp : MonoBehaviour
{
    public GameObject _pos;
    public GameObject _pos2;
    private int RandomPawer;
    private int RandomaPos;
    private float tempo;
    public float delay;

    void Update()
    { 
      // The timer resets after each roll, so pickups appear about every delay seconds of scaled
      // time.
      tempo = tempo + Time.deltaTime;
      if (tempo > delay)
      {
        // Range excludes 101, giving 1 to 100, so the bands below are percentages: Token 6,
        // punti+50 16, punti+25 25, punti+1 53.
        RandomPawer = Random.Range(1,101);
        // 0 picks _pos and 1 picks _pos2.
        RandomaPos = Random.Range(0,2);
        Seleziona();
        tempo = 0;
      }
    }
    /// <summary>
    /// The bands do not overlap and together cover 1 to 100, so each roll matches exactly one band.
    /// </summary>
    void Seleziona() 
    {
      if (RandomPawer <= 6)
      {
        if (RandomaPos == 0)
        {
          Instantiate(Resources.Load("Token"),_pos.transform.position,_pos.transform.rotation);
        }
        if (RandomaPos == 1)
        {
          Instantiate(Resources.Load("Token"),_pos2.transform.position,_pos2.transform.rotation);
        }
      }

      if (RandomPawer >= 7 && RandomPawer <= 22)
      {
        if (RandomaPos == 0)
        {
          Instantiate(Resources.Load("punti+50"),_pos.transform.position,_pos.transform.rotation);
        }
        if (RandomaPos == 1)
        {
          Instantiate(Resources.Load("punti+50"),_pos2.transform.position,_pos2.transform.rotation);
        }
      }



      if (RandomPawer >= 23 && RandomPawer <= 47)
      {
        if (RandomaPos == 0)
        {
          Instantiate(Resources.Load("punti+25"),_pos.transform.position,_pos.transform.rotation);
        }
        if (RandomaPos == 1)
        {
          Instantiate(Resources.Load("punti+25"),_pos2.transform.position,_pos2.transform.rotation);
        }
      }

      // The roll never reaches the upper bound of 101.
      if (RandomPawer >= 48 && RandomPawer <= 101)
      {
        if (RandomaPos == 0)
        {
          Instantiate(Resources.Load("punti+1"),_pos.transform.position,_pos.transform.rotation);
        }
        if (RandomaPos == 1)
        {
          Instantiate(Resources.Load("punti+1"),_pos2.transform.position,_pos2.transform.rotation);
        }
      }
    }
}
