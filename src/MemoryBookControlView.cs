using UnityEngine;

/// <summary>
/// The hero book panel (Prefab/Panel/MenuMemoryBook): its hero list and its close button.
/// </summary>
public class MemoryBookControlView : MonoBehaviour
{
    public MemoryBookHeroMenuView _MemoryBookHeroMenuView;
    public GameObject CloseButton;
}
