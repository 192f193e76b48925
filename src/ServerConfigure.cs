using System;

/// <summary>
/// The feature switches and addresses of configure_v*.conf (filled by PatchManager), kept on the
/// SDK manager as Conf and written back to configure.conf as JSON.
/// </summary>
[Serializable]
public class ServerConfigure
{
    public string zone = string.Empty;
    public string sdk_url = string.Empty;
    public string patch_folder = string.Empty;
    public bool coupon_yn;
    public bool gift_yn;
    public bool promotion_yn;
    public bool notice_yn;
    public bool review_yn;
    public bool booboo_yn;
    public bool fixed_prize_yn;
    public bool package_goods_yn;
    public bool chatsystem_yn;
    public bool guildwar_yn;
    public bool pvehardopen_yn;
    public bool defencestage11open_yn;
    public bool defencestage21open_yn;
    public bool newusereventon_yn;
    public bool soldierguardian_yn;
    public bool facebookpost_yn;
    public bool unityads_test_yn;
    public bool agreement_yn;
}
