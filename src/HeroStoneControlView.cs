using UnityEngine;

/// <summary>
/// The hero stone panel a HeroStone10 belongs to (HeroStone10._HeroStoneControlView).
/// </summary>
public class HeroStoneControlView : MonoBehaviour
{
}
