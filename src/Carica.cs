/*
 * Starts an animated scene change: Load raises the Animator's Att flag, then Update counts delaycc
 * seconds and loads the scene named lv.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Carica : MonoBehaviour
{
  private Animator _anim;
  private bool att;
  private float tempocc;
  public string lv = "scena";
  public float delaycc = 1f;
  void Update()
  {
    _anim = GetComponent<Animator>();
    if (att)
    {
      tempocc = tempocc + Time.deltaTime;
      if (tempocc > delaycc) {
        SceneManager.LoadScene(lv);
      }
    }
  }

  public void Load()
  {
    att = true;
    _anim.SetBool("Att", true);
  }
}
