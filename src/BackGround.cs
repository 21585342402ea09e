using UnityEngine;

/// <summary>
/// Scrolls left by a fixed step each frame until past limiteScostamento, then optionally replaces
/// itself with Suc.
/// </summary>
public class BackGround : MonoBehaviour
{
  public float Scostamento = 0.1f;
  public float limiteScostamento = -26f;
  public bool Succedono;
  public GameObject Suc;
  private Vector3 _tra;
  private GameManager _GM;
  // Start is called before the first frame update
  void Start()
  {
    _GM = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
  }

  // Update is called once per frame
  void Update()
  {
    if (!(_GM.morte))
    {
      _tra = transform.position;
      if (_tra.x > limiteScostamento)
      {
        // Step is per frame, not per second, so scroll speed depends on frame rate.
        transform.position = new Vector3(_tra.x - Scostamento, _tra.y, _tra.z);
      }
      else if (Succedono)
      {
        // Suc spawns at its prefab position; this object is then removed so it fires only once.
        Instantiate(Suc);
        Destroy(gameObject);
      }
    }
  }
}
