using UnityEngine;

public class AutomaticoDistruttore : MonoBehaviour
{
  public float tempo;
    // Start is called before the first frame update
  void Start()
  {
    // Self-destructs tempo seconds after spawning.
    Destroy(gameObject,tempo);
  }
}
