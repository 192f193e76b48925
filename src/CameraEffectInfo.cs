/// <summary>
/// Camera effects of a battle terrain (TileLayerHelper.camerEffInfo).
/// </summary>
[System.Serializable]
public class CameraEffectInfo
{
}
