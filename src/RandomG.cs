/*
 * Runs the score clock and the obstacle spawner. The score rises on a timer and is doubled while
 * Tempx2 is set. Every tdlay seconds a random prefab chosen by level is loaded from Resources at
 * tPos, with a partner at tPos2. GameManager sets livello and the source of tdlay, and reads the
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomG : MonoBehaviour
{
  public int punteggio;
  public float delayPunteggio = 1f;
  private float tempoPunteggio;
  public Text testo;
  private float ttempo;
  public float tdlay = 0.5f;
  public GameObject tPos;
  public GameObject tPos2;
  private int TEnemy;
  private int oldEnemy;
  private int MaxEnemy = 15;
  public int livello = 1;
  private string tString;
  private string tString2;
  public bool Tempx2;
  private GameManager _GM;
  // Start is called before the first frame update
  void Start()
  {
    if (testo == null)
    {
      Debug.LogWarning("Aggiungi il component testo");
    }
    _GM = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
  }

  // Update is called once per frame
  void Update()
  {
    // The spawn interval follows GameManager's shrinking delaySpawn every frame.
    tdlay = _GM.delaySpawn;
    tempoPunteggio = tempoPunteggio + Time.deltaTime;
    if(livello == 0) livello++;
    
    Difficol();

    if (tempoPunteggio > delayPunteggio)
    {
      if (!Tempx2)
        punteggio++;
      else if (Tempx2)
        punteggio = punteggio + 2;
      tempoPunteggio = 0;
      testo.text = punteggio.ToString();
    }
    ttempo = ttempo + Time.deltaTime;
    if (ttempo > tdlay)
    {
      // Range excludes MaxEnemy, so level 1 (MaxEnemy 5) picks 1 to 4 and level 4 (16) picks 1 to
      // 15.
      TEnemy = Random.Range(1,MaxEnemy);
      // A repeat gets one reroll; if it repeats again nothing spawns and ttempo stays high, so the
      // next frame tries again.
      if(TEnemy == oldEnemy) TEnemy = Random.Range(1,MaxEnemy);
      if (TEnemy != oldEnemy)
      {
        oldEnemy = TEnemy;
        // Refreshes tString from the new TEnemy before loading.
        Difficol();
        Instantiate(Resources.Load(tString),tPos.transform.position,tPos.transform.rotation);
        tString2 = tString;
        // The second spawn mirrors a Tesla switch's polarity; any other prefab is spawned twice
        // unchanged.
        if (tString2 == "TeslaSwichNegativo") tString2 = "TeslaSwichPositivo";
        else if (tString2 == "TeslaSwichPositivo") tString2 = "TeslaSwichNegativo";
        Instantiate(Resources.Load(tString2),tPos2.transform.position,tPos2.transform.rotation);
        ttempo = 0;
      }
    }
  }
  void Difficol()
  {
    if (livello == 1) 
    {
      MaxEnemy = 5;
    }
    if (livello == 2) 
    {
      MaxEnemy = 8;
    }
    if (livello == 3) 
    {
      MaxEnemy = 12;
    }
    if (livello == 4) 
    {
      MaxEnemy = 16;
    }
    tEnemy();
  }
  /// <summary>
  /// Maps TEnemy to a Resources prefab name; values outside 1 to 15 keep the previous name.
  /// </summary>
  public void tEnemy()
  {
    switch (TEnemy)
    {
      case 1:
      tString = "TEnemy"; 
      break;
      case 2:
      tString = "TEnemy2"; 
      break;
      case 3:
      tString = "TeslaSwichNegativo"; 
      break;
      case 4:
      tString = "TeslaSwichPositivo"; 
      break;
      case 5:
      tString = "TEnemy3"; 
      break;
      case 6:
      tString = "TEnemy4"; 
      break;
      case 7:
      tString = "TEnemy5"; 
      break;
      case 8:
      tString = "TEnemy10"; 
      break;
      case 9:
      tString = "TEnemy11"; 
      break;
      case 10:
      tString = "TEnemy12"; 
      break;
      case 11:
      tString = "TEnemy13"; 
      break;
      case 12:
      tString = "TEnemy6"; 
      break;
      case 13:
      tString = "TEnemy7"; 
      break;
      case 14:
      tString = "TEnemy8"; 
      break;
      case 15:
      tString = "TEnemy9"; 
      break;
      
    }
  }
}
