/*
 * Moves the player vertically at the game's playerSpeed and swaps the polarity colliders on space.
 * It sets the shared morte flag when it hits an enemy or the wrong base.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
  public Animator _anim;
  public GameObject ColPositivo;
  public GameObject ColNegativo;
  public bool Positivo = true;
  public bool Su = true;
  public float Gravità = 3f;
  private Rigidbody2D _body;
  public bool Attr = true;
  public float delay = 0.2f;
  private float tempo;
  private bool AttSpost;
  private GameManager _GM;
  void Start()
  {
    _body = GetComponent<Rigidbody2D>();
    _GM = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
  }
  void Update()
  {
    if (Input.GetKeyDown("space"))
    {
      CambioSegno();
    }
    if (_GM.morte)
    {
      _anim.SetBool("Morte",true);
    }

    // Copied every frame, so the player's speed rises with GameManager's difficulty ramp.
    Gravità = _GM.playerSpeed;
    if (Positivo)
  {
      ColPositivo.SetActive(true);
      ColNegativo.SetActive(false);
      if (_anim != null ) _anim.SetBool("Positivo",true);
  } else
  {
      ColPositivo.SetActive(false);
      ColNegativo.SetActive(true);
      if (_anim != null) _anim.SetBool("Positivo",false);
  }
  // Unless Jump is held, the body moves down when Attr equals Su and up otherwise.
  if (!AttSpost && Attr && Su)   _body.velocity = new Vector2(0, Gravità * -1);
  if (!AttSpost && Attr && !Su)  _body.velocity = new Vector2(0, Gravità);
  if (!AttSpost && !Attr && Su)  _body.velocity = new Vector2(0, Gravità);
  if (!AttSpost && !Attr && !Su) _body.velocity = new Vector2(0, Gravità * -1);
}
  /// <summary>
  /// Called from space in Update, which then swaps the active collider in the same frame.
  /// </summary>
  public void CambioSegno()
  {
  if (Positivo == true) Positivo = false;
  else Positivo = true;
  }

  /// <summary>
  /// Sets AttSpost so Update stops overriding velocity, then pushes opposite to the default
  /// direction.
  /// </summary>
  public void Jump() 
  {
    AttSpost = true;
    _body.velocity = new Vector2(0, 0);
    
    
    if (Su && Attr) _body.velocity = new Vector2(0, Gravità);
    else if (Su && !Attr) _body.velocity = new Vector2(0, Gravità * -1);
    
    if (!Su && Attr) _body.velocity = new Vector2(0, Gravità * -1);
    else if (!Su && !Attr) _body.velocity = new Vector2(0, Gravità);
       
  }

  /// <summary>
  /// Hands control back to Update; the direction is set here only when Su is true.
  /// </summary>
  public void UpJump()
  {
    AttSpost = false;
    _body.velocity = new Vector2(0, 0);

    if (Su && Attr) _body.velocity = new Vector2(0, Gravità * -1);
    else if (Su && !Attr) _body.velocity = new Vector2(0, Gravità);
  }
  void OnCollisionEnter2D(Collision2D col)
  {
    // Touching Base is fatal only when Attr is false, and touching BaseLimite only when Attr is
    // true.
    if(col.collider.tag == "Base" && !Attr) _GM.morte = true;
    if(col.collider.tag == "BaseLimite" && Attr) _GM.morte = true;
    if(col.collider.tag == "Enemy") 
      {
        _anim.SetBool("Morte",true);
        _GM.morte = true;
      }
  }
}
