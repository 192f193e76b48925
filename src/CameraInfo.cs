/// <summary>
/// Camera setup of a battle terrain (TileLayerHelper.cameraInfo).
/// </summary>
[System.Serializable]
public class CameraInfo
{
}
