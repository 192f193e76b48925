/*
 * Defines the serializable records and ordered lists that carry ban, mission reward, plunder,
 * destroy and acquired resource data, each able to reset itself, deep-copy, compare field by
 * field, and write or read itself to a ReaL.Packet. The list classes write an int count followed
 * by each element in list order; reading clears the list, reads the count and builds that many new
 * elements, so writer and reader must agree on element type and order. The classes that derive
 * from ReaL.Protocol each nest a Factory that registers with ReaL.ProtocolBroker under the
 * "WD_Struct" group and a ReaL.eWD_StructType value. That Factory.Init must run before
 * CreateInstance or factoryObject can yield a factory, because Instance returns the stored static,
 * which starts as null. WritePacket writes the base Protocol part and then the fields, while
 * ReadPacket fills the existing instance from the fields in the same order.
 */
namespace WD_Struct {

/// <summary>
/// Ordered list of BanUserInfo entries; every member works on elementVector and treats each
/// element's position as significant.
/// </summary>
[System.Serializable]
public class BanUserList
{
        /// <summary>
        /// Created when the object is constructed and not reassigned by any member here, so Init
        /// and Read clear it in place and references callers hold to it stay current.
        /// </summary>
        public System.Collections.Generic.List< WD_Struct.BanUserInfo > elementVector= new System.Collections.Generic.List<WD_Struct.BanUserInfo>();

    public BanUserList()
    {
        Init();
    }

    public void Init()
    {
        elementVector.Clear();
    }


    /// <summary>
    /// Deep copy: the list is cleared, then each source element is copied into a newly made
    /// BanUserInfo, so later edits to arg's elements do not show up here. Passing this same list as
    /// arg clears it before the loop runs, leaving it empty.
    /// </summary>
    public void CopyFrom(BanUserList arg)
    {
        Init();

        foreach(WD_Struct.BanUserInfo element in arg.elementVector)
        {
            WD_Struct.BanUserInfo tempElement = new WD_Struct.BanUserInfo();
            tempElement.CopyFrom(element);
            elementVector.Add(tempElement);
        }
    }

    /// <summary>
    /// Order-sensitive equality: a count mismatch returns false at once; otherwise each pair at the
    /// same index is compared and the results are and-ed together with no early exit. Example: [a,
    /// b] against [a, c] gives true &amp; false = false, and [a, b] against [b, a] is also false.
    /// </summary>
    public bool Compare(BanUserList arg)
    {
        if(elementVector.Count != arg.elementVector.Count) return false;

        bool bCompare = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            WD_Struct.BanUserInfo elementData1 = elementVector[i];
            WD_Struct.BanUserInfo elementData2 = arg.elementVector[i];
            bCompare &= elementData1.Compare(elementData2);
        }
        return bCompare;
    }

    /// <summary>
    /// Wire layout is the element count, then each element through BanUserInfo.Write in list order;
    /// an empty list writes only the count 0.
    /// </summary>
    public static void Write(ReaL.Packet packet, BanUserList arg) 
    { 
        ReaL.Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            WD_Struct.BanUserInfo temp = arg.elementVector[i];
            BanUserInfo.Write(packet, temp); 
        }
    }
    /// <summary>
    /// Mirror of Write: existing entries are dropped first, so the list ends up holding only what
    /// the packet carried. A count of 0 or less leaves it empty because the loop never runs. The
    /// ref argument is not reassigned; the passed object is filled in place.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref BanUserList arg) 
    { 
        int idx = 0;

        int tempElementVectorCount = 0;
        arg.elementVector.Clear();
        ReaL.Protocol.Read(packet, ref tempElementVectorCount);
        for(idx = 0; idx < tempElementVectorCount; ++idx)
        {
            WD_Struct.BanUserInfo temp = new WD_Struct.BanUserInfo();
            BanUserInfo.Read(packet, ref temp); 
            arg.elementVector.Add(temp);
        }
    }

}

/// <summary>
/// Ordered list of CompleteMissionReward values, with the same clear-then-rebuild copy,
/// order-sensitive compare and count-prefixed packet layout as BanUserList.
/// </summary>
[System.Serializable]
public class CompleteMissionRewardList
{
        public System.Collections.Generic.List< WD_Struct.CompleteMissionReward > elementVector= new System.Collections.Generic.List<WD_Struct.CompleteMissionReward>();

    public CompleteMissionRewardList()
    {
        Init();
    }

    public void Init()
    {
        elementVector.Clear();
    }


    /// <summary>
    /// Each source element is copied into a newly made CompleteMissionReward, so the two lists
    /// share no element objects afterwards.
    /// </summary>
    public void CopyFrom(CompleteMissionRewardList arg)
    {
        Init();

        foreach(WD_Struct.CompleteMissionReward element in arg.elementVector)
        {
            WD_Struct.CompleteMissionReward tempElement = new WD_Struct.CompleteMissionReward();
            tempElement.CopyFrom(element);
            elementVector.Add(tempElement);
        }
    }

    public bool Compare(CompleteMissionRewardList arg)
    {
        if(elementVector.Count != arg.elementVector.Count) return false;

        bool bCompare = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            WD_Struct.CompleteMissionReward elementData1 = elementVector[i];
            WD_Struct.CompleteMissionReward elementData2 = arg.elementVector[i];
            bCompare &= elementData1.Compare(elementData2);
        }
        return bCompare;
    }

    /// <summary>
    /// Writes the count, then each reward in index order; Read below expects exactly this sequence.
    /// </summary>
    public static void Write(ReaL.Packet packet, CompleteMissionRewardList arg) 
    { 
        ReaL.Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            WD_Struct.CompleteMissionReward temp = arg.elementVector[i];
            CompleteMissionReward.Write(packet, temp); 
        }
    }
    /// <summary>
    /// Clears before reading, so a reused list does not keep entries from an earlier packet;
    /// elements are made with new and filled by CompleteMissionReward.Read.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref CompleteMissionRewardList arg) 
    { 
        int idx = 0;

        int tempElementVectorCount = 0;
        arg.elementVector.Clear();
        ReaL.Protocol.Read(packet, ref tempElementVectorCount);
        for(idx = 0; idx < tempElementVectorCount; ++idx)
        {
            WD_Struct.CompleteMissionReward temp = new WD_Struct.CompleteMissionReward();
            CompleteMissionReward.Read(packet, ref temp); 
            arg.elementVector.Add(temp);
        }
    }

}

/// <summary>
/// Protocol record of three ints identifying a building by identity and index and holding a
/// resource amount, used as the element type of PlunderResourceList.
/// </summary>
[System.Serializable]
public class PlunderResource : ReaL.Protocol
{
    /// <summary>
    /// Per-type factory handed to ReaL.ProtocolBroker; the record's CreateInstance and
    /// factoryObject reach it only through the static selfInstance set by Init.
    /// </summary>
    public class Factory : ReaL.ProtocolFactory
    {
        public static System.Int64 count = 0;
        public Factory()
        {
        }

        public static WD_Struct.PlunderResource.Factory selfInstance = null;

        public static void Init()
        {
            // The new factory is registered under the "WD_Struct" group and the PlunderResource
            // enum value, and the factory the broker returns is cast back to this type and stored
            // as the shared instance.
            selfInstance = (WD_Struct.PlunderResource.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)ReaL.eWD_StructType.PlunderResource ,new WD_Struct.PlunderResource.Factory());
        }

        /// <summary>
        /// Returns null until Init has run.
        /// </summary>
        public static WD_Struct.PlunderResource.Factory Instance()
        {
            return selfInstance;
        }


        /// <summary>
        /// Same identifier string the record itself returns from repository_id.
        /// </summary>
        public override string repository_id()
        {
            return "WD_Struct.PlunderResource";
        }

        /// <summary>
        /// Builds a fresh record directly, without the console output the record's own Create
        /// produces.
        /// </summary>
        public override ReaL.Protocol Create()
        {
            return new WD_Struct.PlunderResource();
        }
    }
    public int m_nBDIdentity;
    public int m_nBDIndex;
    public int m_nResourceAmount;
    public PlunderResource()
    {
    }

    /// <summary>
    /// Goes through the registered factory's getProtocol rather than new; if Factory.Init has not
    /// run, Instance returns null and this call throws a NullReferenceException.
    /// </summary>
    static public WD_Struct.PlunderResource CreateInstance()
    {
        return (WD_Struct.PlunderResource) WD_Struct.PlunderResource.Factory.Instance().getProtocol();
    }

    /// <summary>
    /// Writes "ProtocolCreate" to the console on every call, then returns a new record without
    /// going through the factory.
    /// </summary>
    public override ReaL.Protocol Create()
    {
#region TEST_CODE
            System.Console.Write("ProtocolCreate");
#endregion
        return new WD_Struct.PlunderResource();
    }

    public override string repository_id()
    {
        return "WD_Struct.PlunderResource";
    }

    /// <summary>
    /// Delegates to the static overload so callers holding any instance can reset it the same way.
    /// </summary>
    override public void Init()
    {
        Init(this);
    }

    /// <summary>
    /// Puts all three fields back to zero.
    /// </summary>
    static public void Init(PlunderResource self)
    {
        self.m_nBDIdentity = 0;
        self.m_nBDIndex = 0;
        self.m_nResourceAmount = 0;
    }

    /// <summary>
    /// Returns the shared factory, or null before Factory.Init has run.
    /// </summary>
    public override ReaL.ProtocolFactory factoryObject() 
    {
        return PlunderResource.Factory.Instance();
    }

    /// <summary>
    /// All three fields are ints, so assigning them gives a complete independent copy.
    /// </summary>
    public void CopyFrom(PlunderResource arg)
    {
        m_nBDIdentity = arg.m_nBDIdentity;
        m_nBDIndex = arg.m_nBDIndex;
        m_nResourceAmount = arg.m_nResourceAmount;
    }

    /// <summary>
    /// All three fields are compared with no short-circuit; one differing field makes the result
    /// false.
    /// </summary>
    public bool Compare(PlunderResource arg)
    {
        bool bCompare = true;
        bCompare &= m_nBDIdentity == arg.m_nBDIdentity;
        bCompare &= m_nBDIndex == arg.m_nBDIndex;
        bCompare &= m_nResourceAmount == arg.m_nResourceAmount;
        return bCompare;
    }

    /// <summary>
    /// The cast selects the Protocol overload of ReaL.Protocol.Write for the base part, and the
    /// static Write below then adds the three fields in order.
    /// </summary>
    override public void WritePacket(ReaL.Packet packet)
    {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
    }
    /// <summary>
    /// A local copy of the reference is needed because this cannot be passed by ref in a class;
    /// Read fills the same object, so this instance receives the fields.
    /// </summary>
    override public void ReadPacket(ReaL.Packet packet)
    {
        PlunderResource cloneInstance = this;
        Read(packet, ref cloneInstance);
    }
    /// <summary>
    /// Field order on the wire is identity, index, amount; Read must use the same order or values
    /// land in the wrong fields.
    /// </summary>
    public static void Write(ReaL.Packet packet, PlunderResource arg) 
    { 
        ReaL.Protocol.Write(packet, arg.m_nBDIdentity);
        ReaL.Protocol.Write(packet, arg.m_nBDIndex);
        ReaL.Protocol.Write(packet, arg.m_nResourceAmount);
    }
    /// <summary>
    /// Reads directly into arg's fields, so the passed object is updated in place.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref PlunderResource arg) 
    { 
        ReaL.Protocol.Read(packet, ref arg.m_nBDIdentity);
        ReaL.Protocol.Read(packet, ref arg.m_nBDIndex);
        ReaL.Protocol.Read(packet, ref arg.m_nResourceAmount);
    }
}

/// <summary>
/// Ordered list of PlunderResource entries, used for the gold, mana stone and soul lists of
/// AttackerReqResultDataInfo.
/// </summary>
[System.Serializable]
public class PlunderResourceList
{
        public System.Collections.Generic.List< WD_Struct.PlunderResource > elementVector= new System.Collections.Generic.List<WD_Struct.PlunderResource>();

    public PlunderResourceList()
    {
        Init();
    }

    public void Init()
    {
        elementVector.Clear();
    }


    /// <summary>
    /// Elements are made with new instead of CreateInstance, so copying works even when
    /// PlunderResource.Factory.Init has not run.
    /// </summary>
    public void CopyFrom(PlunderResourceList arg)
    {
        Init();

        foreach(WD_Struct.PlunderResource element in arg.elementVector)
        {
            WD_Struct.PlunderResource tempElement = new WD_Struct.PlunderResource();
            tempElement.CopyFrom(element);
            elementVector.Add(tempElement);
        }
    }

    /// <summary>
    /// Compares index by index using PlunderResource.Compare; equal contents in a different order
    /// compare unequal.
    /// </summary>
    public bool Compare(PlunderResourceList arg)
    {
        if(elementVector.Count != arg.elementVector.Count) return false;

        bool bCompare = true;
        for(int i = 0; i < elementVector.Count; ++i)
        {
            WD_Struct.PlunderResource elementData1 = elementVector[i];
            WD_Struct.PlunderResource elementData2 = arg.elementVector[i];
            bCompare &= elementData1.Compare(elementData2);
        }
        return bCompare;
    }

    /// <summary>
    /// Elements go through the static PlunderResource.Write rather than WritePacket, so each entry
    /// is its three ints with no per-element Protocol part.
    /// </summary>
    public static void Write(ReaL.Packet packet, PlunderResourceList arg) 
    { 
        ReaL.Protocol.Write(packet, arg.elementVector.Count);
        for(int i = 0; i < arg.elementVector.Count; ++i)
        {
            WD_Struct.PlunderResource temp = arg.elementVector[i];
            PlunderResource.Write(packet, temp); 
        }
    }
    /// <summary>
    /// Matches Write: clears, reads the count, then reads three ints per element into a new
    /// PlunderResource. Example: count 2 followed by six ints yields two entries.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref PlunderResourceList arg) 
    { 
        int idx = 0;

        int tempElementVectorCount = 0;
        arg.elementVector.Clear();
        ReaL.Protocol.Read(packet, ref tempElementVectorCount);
        for(idx = 0; idx < tempElementVectorCount; ++idx)
        {
            WD_Struct.PlunderResource temp = new WD_Struct.PlunderResource();
            PlunderResource.Read(packet, ref temp); 
            arg.elementVector.Add(temp);
        }
    }

}

/// <summary>
/// Protocol record of five int totals plus a hero id list and three per-resource plunder lists.
/// </summary>
[System.Serializable]
public class AttackerReqResultDataInfo : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static System.Int64 count = 0;
        public Factory()
        {
        }

        public static WD_Struct.AttackerReqResultDataInfo.Factory selfInstance = null;

        public static void Init()
        {
            selfInstance = (WD_Struct.AttackerReqResultDataInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)ReaL.eWD_StructType.AttackerReqResultDataInfo ,new WD_Struct.AttackerReqResultDataInfo.Factory());
        }

        public static WD_Struct.AttackerReqResultDataInfo.Factory Instance()
        {
            return selfInstance;
        }


        public override string repository_id()
        {
            return "WD_Struct.AttackerReqResultDataInfo";
        }

        public override ReaL.Protocol Create()
        {
            return new WD_Struct.AttackerReqResultDataInfo();
        }
    }
    public int m_nBDDestroyGold;
    public int m_nBDDestroyManaStone;
    public int m_nPlunderableGold;
    public int m_nPlunderableManaStone;
    public int m_nPlunderableSoul;
    /// <summary>
    /// The four list members are created with the object; Init, CopyFrom and Read clear and refill
    /// these same objects rather than replacing them.
    /// </summary>
    public WD_Struct.LongLongList m_kHeroList = new WD_Struct.LongLongList();
    public WD_Struct.PlunderResourceList m_kGoldList = new WD_Struct.PlunderResourceList();
    public WD_Struct.PlunderResourceList m_kManaStoneList = new WD_Struct.PlunderResourceList();
    public WD_Struct.PlunderResourceList m_kSoulList = new WD_Struct.PlunderResourceList();
    public AttackerReqResultDataInfo()
    {
    }

    static public WD_Struct.AttackerReqResultDataInfo CreateInstance()
    {
        return (WD_Struct.AttackerReqResultDataInfo) WD_Struct.AttackerReqResultDataInfo.Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
#region TEST_CODE
            System.Console.Write("ProtocolCreate");
#endregion
        return new WD_Struct.AttackerReqResultDataInfo();
    }

    public override string repository_id()
    {
        return "WD_Struct.AttackerReqResultDataInfo";
    }

    override public void Init()
    {
        Init(this);
    }

    /// <summary>
    /// Zeroes the five ints and empties all four lists through their own Init.
    /// </summary>
    static public void Init(AttackerReqResultDataInfo self)
    {
        self.m_nBDDestroyGold = 0;
        self.m_nBDDestroyManaStone = 0;
        self.m_nPlunderableGold = 0;
        self.m_nPlunderableManaStone = 0;
        self.m_nPlunderableSoul = 0;
        self.m_kHeroList.Init();
        self.m_kGoldList.Init();
        self.m_kManaStoneList.Init();
        self.m_kSoulList.Init();
    }

    public override ReaL.ProtocolFactory factoryObject() 
    {
        return AttackerReqResultDataInfo.Factory.Instance();
    }

    /// <summary>
    /// The ints are assigned and each list deep-copies its elements, so the copy shares no list or
    /// element objects with arg.
    /// </summary>
    public void CopyFrom(AttackerReqResultDataInfo arg)
    {
        m_nBDDestroyGold = arg.m_nBDDestroyGold;
        m_nBDDestroyManaStone = arg.m_nBDDestroyManaStone;
        m_nPlunderableGold = arg.m_nPlunderableGold;
        m_nPlunderableManaStone = arg.m_nPlunderableManaStone;
        m_nPlunderableSoul = arg.m_nPlunderableSoul;
        m_kHeroList.CopyFrom(arg.m_kHeroList);
        m_kGoldList.CopyFrom(arg.m_kGoldList);
        m_kManaStoneList.CopyFrom(arg.m_kManaStoneList);
        m_kSoulList.CopyFrom(arg.m_kSoulList);
    }

    /// <summary>
    /// All nine parts are checked with no early exit; the list checks are order-sensitive.
    /// </summary>
    public bool Compare(AttackerReqResultDataInfo arg)
    {
        bool bCompare = true;
        bCompare &= m_nBDDestroyGold == arg.m_nBDDestroyGold;
        bCompare &= m_nBDDestroyManaStone == arg.m_nBDDestroyManaStone;
        bCompare &= m_nPlunderableGold == arg.m_nPlunderableGold;
        bCompare &= m_nPlunderableManaStone == arg.m_nPlunderableManaStone;
        bCompare &= m_nPlunderableSoul == arg.m_nPlunderableSoul;
        bCompare &= m_kHeroList.Compare(arg.m_kHeroList);
        bCompare &= m_kGoldList.Compare(arg.m_kGoldList);
        bCompare &= m_kManaStoneList.Compare(arg.m_kManaStoneList);
        bCompare &= m_kSoulList.Compare(arg.m_kSoulList);
        return bCompare;
    }

    /// <summary>
    /// Writes the base Protocol part first, then the full field sequence from the static Write.
    /// </summary>
    override public void WritePacket(ReaL.Packet packet)
    {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
    }
    /// <summary>
    /// Fills this instance in place through a local reference, since this cannot be passed by ref.
    /// </summary>
    override public void ReadPacket(ReaL.Packet packet)
    {
        AttackerReqResultDataInfo cloneInstance = this;
        Read(packet, ref cloneInstance);
    }
    /// <summary>
    /// Layout: five ints in declaration order, then the hero list, gold list, mana stone list and
    /// soul list, each count-prefixed. Example: no heroes and one gold entry give five ints, 0, 1
    /// plus three ints, 0, 0.
    /// </summary>
    public static void Write(ReaL.Packet packet, AttackerReqResultDataInfo arg) 
    { 
        ReaL.Protocol.Write(packet, arg.m_nBDDestroyGold);
        ReaL.Protocol.Write(packet, arg.m_nBDDestroyManaStone);
        ReaL.Protocol.Write(packet, arg.m_nPlunderableGold);
        ReaL.Protocol.Write(packet, arg.m_nPlunderableManaStone);
        ReaL.Protocol.Write(packet, arg.m_nPlunderableSoul);
        LongLongList.Write(packet, arg.m_kHeroList);
        PlunderResourceList.Write(packet, arg.m_kGoldList);
        PlunderResourceList.Write(packet, arg.m_kManaStoneList);
        PlunderResourceList.Write(packet, arg.m_kSoulList);
    }
    /// <summary>
    /// Must read in the same order as Write; each list is cleared and rebuilt from its own count,
    /// so values from a previous read do not remain.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref AttackerReqResultDataInfo arg) 
    { 
        ReaL.Protocol.Read(packet, ref arg.m_nBDDestroyGold);
        ReaL.Protocol.Read(packet, ref arg.m_nBDDestroyManaStone);
        ReaL.Protocol.Read(packet, ref arg.m_nPlunderableGold);
        ReaL.Protocol.Read(packet, ref arg.m_nPlunderableManaStone);
        ReaL.Protocol.Read(packet, ref arg.m_nPlunderableSoul);
        LongLongList.Read(packet, ref arg.m_kHeroList);
        PlunderResourceList.Read(packet, ref arg.m_kGoldList);
        PlunderResourceList.Read(packet, ref arg.m_kManaStoneList);
        PlunderResourceList.Read(packet, ref arg.m_kSoulList);
    }
}

/// <summary>
/// Protocol record of four int reward amounts, an Int64 hero identity, an int hero index and a
/// nested ItemInfo.
/// </summary>
[System.Serializable]
public class ServerAddRewardInfo : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static System.Int64 count = 0;
        public Factory()
        {
        }

        public static WD_Struct.ServerAddRewardInfo.Factory selfInstance = null;

        public static void Init()
        {
            selfInstance = (WD_Struct.ServerAddRewardInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)ReaL.eWD_StructType.ServerAddRewardInfo ,new WD_Struct.ServerAddRewardInfo.Factory());
        }

        public static WD_Struct.ServerAddRewardInfo.Factory Instance()
        {
            return selfInstance;
        }


        public override string repository_id()
        {
            return "WD_Struct.ServerAddRewardInfo";
        }

        public override ReaL.Protocol Create()
        {
            return new WD_Struct.ServerAddRewardInfo();
        }
    }
    public int m_nAddRewardGold;
    public int m_nAddRewardManaStone;
    public int m_nAddRewrdSoul;
    public int m_nAddRewrdCashPoint;
    public System.Int64 m_llAddRewardHeroIdentity;
    public int m_nAddRewardHeroIndex;
    /// <summary>
    /// Created with the object; Init, CopyFrom and Read act on this ItemInfo in place.
    /// </summary>
    public WD_Struct.ItemInfo m_kAddRewardItemInfo = new WD_Struct.ItemInfo();
    public ServerAddRewardInfo()
    {
    }

    static public WD_Struct.ServerAddRewardInfo CreateInstance()
    {
        return (WD_Struct.ServerAddRewardInfo) WD_Struct.ServerAddRewardInfo.Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
#region TEST_CODE
            System.Console.Write("ProtocolCreate");
#endregion
        return new WD_Struct.ServerAddRewardInfo();
    }

    public override string repository_id()
    {
        return "WD_Struct.ServerAddRewardInfo";
    }

    override public void Init()
    {
        Init(this);
    }

    /// <summary>
    /// Resets the six scalar fields to zero and the nested item through ItemInfo.Init.
    /// </summary>
    static public void Init(ServerAddRewardInfo self)
    {
        self.m_nAddRewardGold = 0;
        self.m_nAddRewardManaStone = 0;
        self.m_nAddRewrdSoul = 0;
        self.m_nAddRewrdCashPoint = 0;
        self.m_llAddRewardHeroIdentity = 0;
        self.m_nAddRewardHeroIndex = 0;
        self.m_kAddRewardItemInfo.Init();
    }

    public override ReaL.ProtocolFactory factoryObject() 
    {
        return ServerAddRewardInfo.Factory.Instance();
    }

    /// <summary>
    /// Scalars are assigned and the item is copied through ItemInfo.CopyFrom into the existing
    /// nested object.
    /// </summary>
    public void CopyFrom(ServerAddRewardInfo arg)
    {
        m_nAddRewardGold = arg.m_nAddRewardGold;
        m_nAddRewardManaStone = arg.m_nAddRewardManaStone;
        m_nAddRewrdSoul = arg.m_nAddRewrdSoul;
        m_nAddRewrdCashPoint = arg.m_nAddRewrdCashPoint;
        m_llAddRewardHeroIdentity = arg.m_llAddRewardHeroIdentity;
        m_nAddRewardHeroIndex = arg.m_nAddRewardHeroIndex;
        m_kAddRewardItemInfo.CopyFrom(arg.m_kAddRewardItemInfo);
    }

    /// <summary>
    /// Includes the nested item's own Compare, so a difference inside the item makes the whole
    /// record unequal.
    /// </summary>
    public bool Compare(ServerAddRewardInfo arg)
    {
        bool bCompare = true;
        bCompare &= m_nAddRewardGold == arg.m_nAddRewardGold;
        bCompare &= m_nAddRewardManaStone == arg.m_nAddRewardManaStone;
        bCompare &= m_nAddRewrdSoul == arg.m_nAddRewrdSoul;
        bCompare &= m_nAddRewrdCashPoint == arg.m_nAddRewrdCashPoint;
        bCompare &= m_llAddRewardHeroIdentity == arg.m_llAddRewardHeroIdentity;
        bCompare &= m_nAddRewardHeroIndex == arg.m_nAddRewardHeroIndex;
        bCompare &= m_kAddRewardItemInfo.Compare(arg.m_kAddRewardItemInfo);
        return bCompare;
    }

    override public void WritePacket(ReaL.Packet packet)
    {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
    }
    override public void ReadPacket(ReaL.Packet packet)
    {
        ServerAddRewardInfo cloneInstance = this;
        Read(packet, ref cloneInstance);
    }
    /// <summary>
    /// The hero identity goes through the Int64 overload chosen by the field's type; Read must take
    /// it back into the same Int64 field at the same position, between the cash point and the hero
    /// index.
    /// </summary>
    public static void Write(ReaL.Packet packet, ServerAddRewardInfo arg) 
    { 
        ReaL.Protocol.Write(packet, arg.m_nAddRewardGold);
        ReaL.Protocol.Write(packet, arg.m_nAddRewardManaStone);
        ReaL.Protocol.Write(packet, arg.m_nAddRewrdSoul);
        ReaL.Protocol.Write(packet, arg.m_nAddRewrdCashPoint);
        ReaL.Protocol.Write(packet, arg.m_llAddRewardHeroIdentity);
        ReaL.Protocol.Write(packet, arg.m_nAddRewardHeroIndex);
        ItemInfo.Write(packet, arg.m_kAddRewardItemInfo);
    }
    /// <summary>
    /// Order matches Write exactly, with the nested ItemInfo last.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref ServerAddRewardInfo arg) 
    { 
        ReaL.Protocol.Read(packet, ref arg.m_nAddRewardGold);
        ReaL.Protocol.Read(packet, ref arg.m_nAddRewardManaStone);
        ReaL.Protocol.Read(packet, ref arg.m_nAddRewrdSoul);
        ReaL.Protocol.Read(packet, ref arg.m_nAddRewrdCashPoint);
        ReaL.Protocol.Read(packet, ref arg.m_llAddRewardHeroIdentity);
        ReaL.Protocol.Read(packet, ref arg.m_nAddRewardHeroIndex);
        ItemInfo.Read(packet, ref arg.m_kAddRewardItemInfo);
    }
}

/// <summary>
/// Protocol record of four int amounts acquired: gold, mana stone, soul and cash point.
/// </summary>
[System.Serializable]
public class AcquireResourceInfo : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static System.Int64 count = 0;
        public Factory()
        {
        }

        public static WD_Struct.AcquireResourceInfo.Factory selfInstance = null;

        public static void Init()
        {
            // Registered under the enum member ReaL.eWD_StructType.AquireResourceInfo, spelled as
            // it stands there, while repository_id uses the class name's spelling.
            selfInstance = (WD_Struct.AcquireResourceInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)ReaL.eWD_StructType.AquireResourceInfo ,new WD_Struct.AcquireResourceInfo.Factory());
        }

        public static WD_Struct.AcquireResourceInfo.Factory Instance()
        {
            return selfInstance;
        }


        public override string repository_id()
        {
            return "WD_Struct.AcquireResourceInfo";
        }

        public override ReaL.Protocol Create()
        {
            return new WD_Struct.AcquireResourceInfo();
        }
    }
    public int m_nAcquireGold;
    public int m_nAcquireManaStone;
    public int m_nAcquireSoul;
    public int m_nAcquireCashPoint;
    public AcquireResourceInfo()
    {
    }

    static public WD_Struct.AcquireResourceInfo CreateInstance()
    {
        return (WD_Struct.AcquireResourceInfo) WD_Struct.AcquireResourceInfo.Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
#region TEST_CODE
            System.Console.Write("ProtocolCreate");
#endregion
        return new WD_Struct.AcquireResourceInfo();
    }

    public override string repository_id()
    {
        return "WD_Struct.AcquireResourceInfo";
    }

    override public void Init()
    {
        Init(this);
    }

    /// <summary>
    /// Zeroes all four amounts.
    /// </summary>
    static public void Init(AcquireResourceInfo self)
    {
        self.m_nAcquireGold = 0;
        self.m_nAcquireManaStone = 0;
        self.m_nAcquireSoul = 0;
        self.m_nAcquireCashPoint = 0;
    }

    public override ReaL.ProtocolFactory factoryObject() 
    {
        return AcquireResourceInfo.Factory.Instance();
    }

    /// <summary>
    /// All four fields are ints, so plain assignment gives an independent copy.
    /// </summary>
    public void CopyFrom(AcquireResourceInfo arg)
    {
        m_nAcquireGold = arg.m_nAcquireGold;
        m_nAcquireManaStone = arg.m_nAcquireManaStone;
        m_nAcquireSoul = arg.m_nAcquireSoul;
        m_nAcquireCashPoint = arg.m_nAcquireCashPoint;
    }

    public bool Compare(AcquireResourceInfo arg)
    {
        bool bCompare = true;
        bCompare &= m_nAcquireGold == arg.m_nAcquireGold;
        bCompare &= m_nAcquireManaStone == arg.m_nAcquireManaStone;
        bCompare &= m_nAcquireSoul == arg.m_nAcquireSoul;
        bCompare &= m_nAcquireCashPoint == arg.m_nAcquireCashPoint;
        return bCompare;
    }

    override public void WritePacket(ReaL.Packet packet)
    {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
    }
    override public void ReadPacket(ReaL.Packet packet)
    {
        AcquireResourceInfo cloneInstance = this;
        Read(packet, ref cloneInstance);
    }
    /// <summary>
    /// Wire order is gold, mana stone, soul, cash point; Read uses the same order.
    /// </summary>
    public static void Write(ReaL.Packet packet, AcquireResourceInfo arg) 
    { 
        ReaL.Protocol.Write(packet, arg.m_nAcquireGold);
        ReaL.Protocol.Write(packet, arg.m_nAcquireManaStone);
        ReaL.Protocol.Write(packet, arg.m_nAcquireSoul);
        ReaL.Protocol.Write(packet, arg.m_nAcquireCashPoint);
    }
    /// <summary>
    /// Reads the four amounts directly into arg's fields.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref AcquireResourceInfo arg) 
    { 
        ReaL.Protocol.Read(packet, ref arg.m_nAcquireGold);
        ReaL.Protocol.Read(packet, ref arg.m_nAcquireManaStone);
        ReaL.Protocol.Read(packet, ref arg.m_nAcquireSoul);
        ReaL.Protocol.Read(packet, ref arg.m_nAcquireCashPoint);
    }
}

/// <summary>
/// Protocol record of three plunderable amounts, carried alone rather than inside
/// AttackerReqResultDataInfo.
/// </summary>
[System.Serializable]
public class PlunderResourceInfo : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static System.Int64 count = 0;
        public Factory()
        {
        }

        public static WD_Struct.PlunderResourceInfo.Factory selfInstance = null;

        public static void Init()
        {
            selfInstance = (WD_Struct.PlunderResourceInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)ReaL.eWD_StructType.PlunderResourceInfo ,new WD_Struct.PlunderResourceInfo.Factory());
        }

        public static WD_Struct.PlunderResourceInfo.Factory Instance()
        {
            return selfInstance;
        }


        public override string repository_id()
        {
            return "WD_Struct.PlunderResourceInfo";
        }

        public override ReaL.Protocol Create()
        {
            return new WD_Struct.PlunderResourceInfo();
        }
    }
    public int m_nPlunderableGold;
    public int m_nPlunderableManaStone;
    public int m_nPlunderableSoul;
    public PlunderResourceInfo()
    {
    }

    static public WD_Struct.PlunderResourceInfo CreateInstance()
    {
        return (WD_Struct.PlunderResourceInfo) WD_Struct.PlunderResourceInfo.Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
#region TEST_CODE
            System.Console.Write("ProtocolCreate");
#endregion
        return new WD_Struct.PlunderResourceInfo();
    }

    public override string repository_id()
    {
        return "WD_Struct.PlunderResourceInfo";
    }

    override public void Init()
    {
        Init(this);
    }

    /// <summary>
    /// Zeroes the three amounts.
    /// </summary>
    static public void Init(PlunderResourceInfo self)
    {
        self.m_nPlunderableGold = 0;
        self.m_nPlunderableManaStone = 0;
        self.m_nPlunderableSoul = 0;
    }

    public override ReaL.ProtocolFactory factoryObject() 
    {
        return PlunderResourceInfo.Factory.Instance();
    }

    public void CopyFrom(PlunderResourceInfo arg)
    {
        m_nPlunderableGold = arg.m_nPlunderableGold;
        m_nPlunderableManaStone = arg.m_nPlunderableManaStone;
        m_nPlunderableSoul = arg.m_nPlunderableSoul;
    }

    /// <summary>
    /// All three amounts must match for the result to be true.
    /// </summary>
    public bool Compare(PlunderResourceInfo arg)
    {
        bool bCompare = true;
        bCompare &= m_nPlunderableGold == arg.m_nPlunderableGold;
        bCompare &= m_nPlunderableManaStone == arg.m_nPlunderableManaStone;
        bCompare &= m_nPlunderableSoul == arg.m_nPlunderableSoul;
        return bCompare;
    }

    override public void WritePacket(ReaL.Packet packet)
    {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
    }
    override public void ReadPacket(ReaL.Packet packet)
    {
        PlunderResourceInfo cloneInstance = this;
        Read(packet, ref cloneInstance);
    }
    /// <summary>
    /// Wire order is gold, mana stone, soul, matching Read below.
    /// </summary>
    public static void Write(ReaL.Packet packet, PlunderResourceInfo arg) 
    { 
        ReaL.Protocol.Write(packet, arg.m_nPlunderableGold);
        ReaL.Protocol.Write(packet, arg.m_nPlunderableManaStone);
        ReaL.Protocol.Write(packet, arg.m_nPlunderableSoul);
    }
    public static void Read(ReaL.Packet packet, ref PlunderResourceInfo arg) 
    { 
        ReaL.Protocol.Read(packet, ref arg.m_nPlunderableGold);
        ReaL.Protocol.Read(packet, ref arg.m_nPlunderableManaStone);
        ReaL.Protocol.Read(packet, ref arg.m_nPlunderableSoul);
    }
}

/// <summary>
/// Protocol record of three int amounts destroyed: gold, mana stone and soul.
/// </summary>
[System.Serializable]
public class DestroyResourceInfo : ReaL.Protocol
{
    public class Factory : ReaL.ProtocolFactory
    {
        public static System.Int64 count = 0;
        public Factory()
        {
        }

        public static WD_Struct.DestroyResourceInfo.Factory selfInstance = null;

        public static void Init()
        {
            selfInstance = (WD_Struct.DestroyResourceInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)ReaL.eWD_StructType.DestroyResourceInfo ,new WD_Struct.DestroyResourceInfo.Factory());
        }

        public static WD_Struct.DestroyResourceInfo.Factory Instance()
        {
            return selfInstance;
        }


        public override string repository_id()
        {
            return "WD_Struct.DestroyResourceInfo";
        }

        public override ReaL.Protocol Create()
        {
            return new WD_Struct.DestroyResourceInfo();
        }
    }
    public int m_nDestroyGold;
    public int m_nDestroyManaStone;
    public int m_nDestroySoul;
    public DestroyResourceInfo()
    {
    }

    static public WD_Struct.DestroyResourceInfo CreateInstance()
    {
        return (WD_Struct.DestroyResourceInfo) WD_Struct.DestroyResourceInfo.Factory.Instance().getProtocol();
    }

    public override ReaL.Protocol Create()
    {
#region TEST_CODE
            System.Console.Write("ProtocolCreate");
#endregion
        return new WD_Struct.DestroyResourceInfo();
    }

    public override string repository_id()
    {
        return "WD_Struct.DestroyResourceInfo";
    }

    override public void Init()
    {
        Init(this);
    }

    /// <summary>
    /// Zeroes the three amounts.
    /// </summary>
    static public void Init(DestroyResourceInfo self)
    {
        self.m_nDestroyGold = 0;
        self.m_nDestroyManaStone = 0;
        self.m_nDestroySoul = 0;
    }

    public override ReaL.ProtocolFactory factoryObject() 
    {
        return DestroyResourceInfo.Factory.Instance();
    }

    public void CopyFrom(DestroyResourceInfo arg)
    {
        m_nDestroyGold = arg.m_nDestroyGold;
        m_nDestroyManaStone = arg.m_nDestroyManaStone;
        m_nDestroySoul = arg.m_nDestroySoul;
    }

    /// <summary>
    /// All three amounts must match for the result to be true.
    /// </summary>
    public bool Compare(DestroyResourceInfo arg)
    {
        bool bCompare = true;
        bCompare &= m_nDestroyGold == arg.m_nDestroyGold;
        bCompare &= m_nDestroyManaStone == arg.m_nDestroyManaStone;
        bCompare &= m_nDestroySoul == arg.m_nDestroySoul;
        return bCompare;
    }

    override public void WritePacket(ReaL.Packet packet)
    {
        ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
        Write(packet, this);
    }
    override public void ReadPacket(ReaL.Packet packet)
    {
        DestroyResourceInfo cloneInstance = this;
        Read(packet, ref cloneInstance);
    }
    /// <summary>
    /// Wire order is gold, mana stone, soul; Read must follow the same order.
    /// </summary>
    public static void Write(ReaL.Packet packet, DestroyResourceInfo arg) 
    { 
        ReaL.Protocol.Write(packet, arg.m_nDestroyGold);
        ReaL.Protocol.Write(packet, arg.m_nDestroyManaStone);
        ReaL.Protocol.Write(packet, arg.m_nDestroySoul);
    }
    /// <summary>
    /// Reads the three amounts into arg's fields in place.
    /// </summary>
    public static void Read(ReaL.Packet packet, ref DestroyResourceInfo arg) 
    { 
        ReaL.Protocol.Read(packet, ref arg.m_nDestroyGold);
        ReaL.Protocol.Read(packet, ref arg.m_nDestroyManaStone);
        ReaL.Protocol.Read(packet, ref arg.m_nDestroySoul);
    }
}
}
