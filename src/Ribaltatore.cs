using UnityEngine;

public class Ribaltatore : MonoBehaviour
{
  public bool eccezzione;
  // Start is called before the first frame update
  void Start()
  {
    // Objects below y 0 are flipped vertically to face the lower lane unless eccezzione is set.
    if (transform.position.y < 0f && eccezzione == false)
    {
      transform.localScale = new Vector3(1,-1,1);
    }
  }
}
