/// <summary>
/// Another guild's details and members as looked up in the guild view.
/// </summary>
public class GuildInfoDataPackage
{
    public WD_GuildStruct.GuildDetailInfo m_GuildInfo = new WD_GuildStruct.GuildDetailInfo();
    public WD_GuildStruct.GuildUserList m_kUserList = new WD_GuildStruct.GuildUserList();
}
