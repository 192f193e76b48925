// Stands in for the publisher SDK's Facebook profile record (SolriTroFacebookProfile, also called
// NFreeFacebookProfile). Compiled into the game library (src/Game.csproj includes stubs/SDK) next to
// the SDK wrappers that build it from native replies.
global using NFreeFacebookProfile = SolriTroFacebookProfile; // the SDK's older name

public class SolriTroFacebookProfile
{
	string mFacebookID;
	string mPlayerID;
	string mName;

	public SolriTroFacebookProfile(string szFacebookID, string szPlayerID, string szName)
	{
		mFacebookID = szFacebookID;
		mPlayerID = szPlayerID;
		mName = szName;
	}

	public string FacebookID { get { return mFacebookID; } }
	public string PlayerID { get { return mPlayerID; } }
	public string Name { get { return mName; } }
	/// The native side sends no picture addresses.
	public string ProfileImageURL { get { return string.Empty; } }
	public string ProfileThumbnailImageURL { get { return string.Empty; } }
}
