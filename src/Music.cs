/*
 * Toggles background music through the stored Suono setting, where 0 or an unset key means on, and
 * shows the matching on or off icon.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
  public AudioSource clip;
  public GameObject on;
  public GameObject off;
  public bool audiosurce;
  void Start(){
    if (PlayerPrefs.GetInt("Suono") == 0 )
    {
      clip.Play();
    }
  }
  void Update(){
    if(!audiosurce)
    {
      if (Input.GetKeyDown("space"))
        Suono();
      if(PlayerPrefs.GetInt("Suono") == 1 )
      {
      off.SetActive(true);
      on.SetActive(false);
      }
      else if (PlayerPrefs.GetInt("Suono") == 0)
      {
      off.SetActive(false);
      on.SetActive(true);
      }
    }
  }
  /// <summary>
  /// Flips the stored setting first, then pauses or restarts the clip according to the new value.
  /// </summary>
  public void Suono(){
    if(PlayerPrefs.GetInt("Suono") == 0)
      PlayerPrefs.SetInt("Suono",1);
    else  PlayerPrefs.SetInt("Suono",0);
    
    if(PlayerPrefs.GetInt("Suono") == 1 )
      clip.Pause();
    else if (PlayerPrefs.GetInt("Suono") == 0)
      clip.PlayDelayed(0);
    }
}
