/// <summary>
/// The building information window of a friend's town: the same category panels as the town's
/// window.
/// </summary>
public class FriendBuildingInfoView : BuildingInfoWindowView
{
}
