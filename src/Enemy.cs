using UnityEngine;

public class Enemy : MonoBehaviour
{
  public float speed;
  private Rigidbody2D _body;
  private GameManager _GM;

  // Start is called before the first frame update
  void Start()
  {
    _body = GetComponent<Rigidbody2D>();
    _GM = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
  }

  // Update is called once per frame
  void Update()
  {
    // While the player is dead, enemies stop instead of keeping their last velocity.
    if (!(_GM.morte))
    {
      // Speed is read from GameManager every frame, so difficulty ramps apply to enemies already
      // on screen.
      speed = _GM.enemySpeed;
      _body.velocity = new Vector2(speed * -1, 0);
    }
    else
    {
      _body.velocity = new Vector2(0, 0);
    }
    
  }
}
