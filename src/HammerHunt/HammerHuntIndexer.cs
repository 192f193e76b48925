/*
 * Component that only stores a public integer Key on its GameObject.
 */
using UnityEngine;

namespace HammerHunt
{
    public class HammerHuntIndexer : MonoBehaviour
    {
        public int Key;
        public HammerHuntIndexer()
        {
        }
    }
}
