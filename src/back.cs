/*
 * Closes a menu by destroying the object assigned to bho.
 */
using UnityEngine;

public class back : MonoBehaviour
{
  public GameObject bho;
    public void _Back() {
      Destroy(bho);
    }
}
