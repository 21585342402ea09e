/*
 * Opens a menu by creating a copy of the MenuImp prefab when called.
 */
using UnityEngine;

public class Imp : MonoBehaviour
{
  public GameObject MenuImp;
  public void ImpMenu()
  {
  Instantiate(MenuImp);
  }
}
