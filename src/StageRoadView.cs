/*
 * Holds a public list of road sprites for the stage map; there is no behaviour beyond this.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageRoadView : MonoBehaviour
{
    public List<UISprite> List_Road = new List<UISprite>();
}
