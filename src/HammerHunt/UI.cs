/*
 * Holds the hammer-hunt interface references: point and timer labels, timer slider, result panel
 * and point nodes.
 */
using System;
using UnityEngine;

namespace HammerHunt
{
  [Serializable]
  public class UI
  {
    public UILabel Label_Point;
    public UILabel Label_Timer;
    public UILabel Label_RetryPoint;

    public UISlider Slider_Timer;

    public Transform DiamondNode;
    public Transform[] PointNode;

    public GameObject ResultObj;
    public UISprite ResultSprite;
    public UILabel ResultLabel;
    public UILabel ResultTimeoutLabel;


    public GameObject IngameUIObj;

    /// <summary>
    /// Parent of the first non-null point node, or null when there is none.
    /// </summary>
    public Transform GetNodePanel()
    {
      for (int i = 0; i < PointNode.Length; i++)
      {
        if (PointNode[i] != null)
          return PointNode[i].parent;
      }
      return null;
    }
  }
}
