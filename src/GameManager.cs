/*
 * Holds the central game state. Each frame it ramps up speeds, tracks the stored record, times the
 * double-score bonus and sets RandomG's level from the score. After death it returns to the Menu
 * scene once delaycc seconds pass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
  public GameObject IPlayer;
  public bool morte;
  public int Record;
  public Text _record;
  private RandomG _random;
  private float tempo;
  public float delay;
  private int ff;
  public float moltiplicatore = 0.1f;
  public int volteff = 4;
  public float playerSpeed;
  public float enemySpeed;
  public float delaySpawn;
  public float delayTx2 = 5f;
  public int lv1;
  public int lv2;
  public int lv3;
  private float tempoTx2;
  private float tempocc;
  public float delaycc = 1.5f;
  void Awake()
  {
    _random = GameObject.FindGameObjectWithTag("RandomGame").GetComponent<RandomG>();  
    playerSpeed = 3f;
    enemySpeed = 5f;
    delaySpawn = 2f;
    delay = 4f;
    lv1 = 50;
    lv2 = 100;
    lv3 = 150;
  }

  // Update is called once per frame
  void Update()
  {
    tempo = tempo + Time.deltaTime;
    Lv();
    if (morte)
    {
      tempocc = tempocc + Time.deltaTime;
      if (delaycc < tempocc) 
      {
      SceneManager.LoadScene("Menu");
      }
    }
    // Every delay seconds, up to volteff+1 times, both speeds grow and the spawn delay shrinks by
    // moltiplicatore; with 0.1 and 4, playerSpeed goes from 3 to about 4.83 and delaySpawn from 2
    // to about 1.18.
    if (tempo > delay && ff <= volteff)
    {
      playerSpeed = playerSpeed + playerSpeed * moltiplicatore;
      enemySpeed = enemySpeed + enemySpeed * moltiplicatore;
      delaySpawn = delaySpawn - delaySpawn * moltiplicatore;
      ff++;
      tempo = 0f;
    }
    Record = PlayerPrefs.GetInt("Record");
    _record.text = Record.ToString();
    if (_random.punteggio > Record)
    {
      PlayerPrefs.SetInt("Record",_random.punteggio);
    }
    if (_random.Tempx2)
    {
      tempoTx2 = tempoTx2 + Time.deltaTime;
    }
    // The bonus is counted in scaled time, so at timeScale 10 it ends after about delayTx2/10 real
    // seconds; the reset restores normal speed.
    if (tempoTx2 > delayTx2)
    {
      _random.Tempx2 = false;
      Time.timeScale = 1;
      tempoTx2 = 0f;
    }
    if (morte)
    {
      _random.gameObject.SetActive(false);
    }
  }
  /// <summary>
  /// Thresholds are checked in rising order, so the highest one passed wins: a score of 120 gives
  /// livello 3.
  /// </summary>
  void Lv()
  {
    if (_random.punteggio > lv1 )
    {
      _random.livello = 2;
    }
    if (_random.punteggio > lv2)
    {
      _random.livello = 3;
    }
    if (_random.punteggio > lv3)
    {
      _random.livello = 4;
    }
  }
}
