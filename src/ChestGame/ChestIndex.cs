/*
 * Stores an integer key on a GameObject, set through the inspector.
 */
using UnityEngine;


namespace ChestGame
{
  public class ChestIndex : MonoBehaviour
  {
    public int key = 0;
  }
}
