/*
 * Moves game records through ReaL packets: each type here can copy itself from another instance,
 * compare itself field by field, and write or read its fields in a fixed order. The two list
 * wrappers put an int count in front of their elements and hand each element to the element type's
 * static Write or Read. PlunderBDTime and GachaRewardInfo also derive from ReaL.Protocol and own a
 * nested Factory. That Factory must be registered through its static Init before CreateInstance or
 * factoryObject return anything usable.
 */
namespace WD_Struct {
    using ReaL;
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Wraps a list of ChatServerInfo so it can be copied, compared and serialized as one unit; it
    /// does not derive from ReaL.Protocol and has no factory or repository id.
    /// </summary>
    [System.Serializable]
    public class ChatServerInfoList {
        
        /// <summary>
        /// Created at declaration so Init and the static Read can call Clear without a null check.
        /// </summary>
        public System.Collections.Generic.List<ChatServerInfo> elementVector = new System.Collections.Generic.List<ChatServerInfo>();
        
        public ChatServerInfoList() {
            this.Init();
        }
        
        public void Init() {
            this.elementVector.Clear();
        }
        
        /// <summary>
        /// Builds a fresh ChatServerInfo for every source element and copies into it, so this list
        /// holds its own element objects rather than references to arg's; Init runs first so old
        /// elements are dropped instead of appended to.
        /// </summary>
        public void CopyFrom(WD_Struct.ChatServerInfoList arg) {
            this.Init();
            foreach(WD_Struct.ChatServerInfo var_info in arg.elementVector) {
                WD_Struct.ChatServerInfo var_newinfo = new WD_Struct.ChatServerInfo();
                var_newinfo.CopyFrom(var_info);
                this.elementVector.Add(var_newinfo);
            }
        }
        
        /// <summary>
        /// Equal only when both lists have the same length and the elements at each index compare
        /// equal, so order matters: [A, B] against [B, A] gives false. Once one pair fails, the
        /// &amp;&amp; short-circuits and no further element Compare calls run, though the loop
        /// still walks to the end.
        /// </summary>
        public bool Compare(WD_Struct.ChatServerInfoList arg) {
            if((this.elementVector.Count != arg.elementVector.Count)) {
                return false;
            }
            bool var_result = true;
            int var_i = 0;
            for(var_i = 0; (var_i 
                        < this.elementVector.Count); var_i = (var_i + 1)) {
                WD_Struct.ChatServerInfo var_v0 = this.elementVector[var_i];
                WD_Struct.ChatServerInfo var_v1 = arg.elementVector[var_i];
                var_result = (var_result && var_v0.Compare(var_v1));
            }
            return var_result;
        }
        
        /// <summary>
        /// Wire layout is the element count as an int followed by each element in list order; Read
        /// below consumes exactly this layout, so both must change together.
        /// </summary>
        public static void Write(ReaL.Packet packet, WD_Struct.ChatServerInfoList arg) {
            ReaL.Protocol.Write(packet, arg.elementVector.Count);
            int var_i = 0;
            for(var_i = 0; (var_i 
                        < arg.elementVector.Count); var_i = (var_i + 1)) {
                WD_Struct.ChatServerInfo var_v0 = arg.elementVector[var_i];
                WD_Struct.ChatServerInfo.Write(packet, var_v0);
            }
        }
        
        /// <summary>
        /// Clears arg before reading so the result holds only what the packet carries; a count of 0
        /// or below skips the loop and leaves it empty. Each element is a new ChatServerInfo filled
        /// by its own Read, in the order Write emitted them.
        /// </summary>
        public static void Read(ReaL.Packet packet, ref WD_Struct.ChatServerInfoList arg) {
            int var_i = 0;
            int var_count = 0;
            arg.elementVector.Clear();
            ReaL.Protocol.Read(packet, ref var_count);
            for(var_i = 0; (var_i < var_count); var_i = (var_i + 1)) {
                WD_Struct.ChatServerInfo var_v0 = new WD_Struct.ChatServerInfo();
                WD_Struct.ChatServerInfo.Read(packet, ref var_v0);
                arg.elementVector.Add(var_v0);
            }
        }
    }
    
    /// <summary>
    /// Pairs an int identity with a TimeData value; as a ReaL.Protocol it can be obtained through
    /// its registered factory and written or read as a whole packet.
    /// </summary>
    [System.Serializable]
    public class PlunderBDTime : ReaL.Protocol {
        
        public int m_nBDIdentity;
        
        /// <summary>
        /// Exists from construction so Init, CopyFrom and Compare can call into it without null
        /// checks; CopyFrom fills this existing instance rather than replacing it.
        /// </summary>
        public WD_Struct.TimeData m_kResouceTime = new WD_Struct.TimeData();
        
        public PlunderBDTime() {
        }
        
        /// <summary>
        /// Goes through the registered factory's getProtocol, so Factory.Init must have run first;
        /// before that Instance returns null and this call throws NullReferenceException.
        /// </summary>
        public static WD_Struct.PlunderBDTime CreateInstance() {
            return ((WD_Struct.PlunderBDTime)(WD_Struct.PlunderBDTime.Factory.Instance().getProtocol()));
        }
        
        /// <summary>
        /// Returns a brand-new object on each call, unlike CreateInstance, which asks the factory.
        /// </summary>
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new WD_Struct.PlunderBDTime();
        }
        
        public override string repository_id() {
            return "WD_Struct.PlunderBDTime";
        }
        
        /// <summary>
        /// Delegates to the static Init so both reset paths share one body: identity back to 0 and
        /// the nested TimeData reset in place.
        /// </summary>
        public override void Init() {
            WD_Struct.PlunderBDTime.Init(this);
        }
        
        public static void Init(WD_Struct.PlunderBDTime self) {
            self.m_nBDIdentity = 0;
            self.m_kResouceTime.Init();
        }
        
        public override ReaL.ProtocolFactory factoryObject() {
            return WD_Struct.PlunderBDTime.Factory.Instance();
        }
        
        public void CopyFrom(WD_Struct.PlunderBDTime arg) {
            this.m_nBDIdentity = arg.m_nBDIdentity;
            this.m_kResouceTime.CopyFrom(arg.m_kResouceTime);
        }
        
        public bool Compare(WD_Struct.PlunderBDTime arg) {
            bool var_result = true;
            var_result = (var_result && (this.m_nBDIdentity == arg.m_nBDIdentity));
            var_result = (var_result && this.m_kResouceTime.Compare(arg.m_kResouceTime));
            return var_result;
        }
        
        /// <summary>
        /// Passes the object itself to ReaL.Protocol.Write, then appends the fields through the
        /// static Write in the order the static Read expects.
        /// </summary>
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            WD_Struct.PlunderBDTime.Write(packet, this);
        }
        
        /// <summary>
        /// A class method cannot pass this by ref, so it is copied into a local first; the static
        /// Read then fills the fields of this same object.
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet) {
            WD_Struct.PlunderBDTime var_tempObj_0 = this;
            WD_Struct.PlunderBDTime.Read(packet, ref var_tempObj_0);
        }
        
        /// <summary>
        /// Field order on the wire is m_nBDIdentity, then m_kResouceTime; Read must consume them in
        /// that same order.
        /// </summary>
        public static void Write(ReaL.Packet packet, WD_Struct.PlunderBDTime arg) {
            ReaL.Protocol.Write(packet, arg.m_nBDIdentity);
            WD_Struct.TimeData.Write(packet, arg.m_kResouceTime);
        }
        
        public static void Read(ReaL.Packet packet, ref WD_Struct.PlunderBDTime arg) {
            ReaL.Protocol.Read(packet, ref arg.m_nBDIdentity);
            WD_Struct.TimeData.Read(packet, ref arg.m_kResouceTime);
        }
        
        /// <summary>
        /// Registered with ReaL.ProtocolBroker under the "WD_Struct" group and the number 86; the
        /// factory the broker returns is kept in selfInstance and handed out by Instance.
        /// </summary>
        public class Factory : ReaL.ProtocolFactory {

            public static long count = 0;
            
            public Factory() {
            }
            
            public static WD_Struct.PlunderBDTime.Factory selfInstance = null;
            
            public static void Init() {
                // The cast expects the broker to return a PlunderBDTime.Factory; any other type
                // makes it throw InvalidCastException.
                WD_Struct.PlunderBDTime.Factory.selfInstance = ((WD_Struct.PlunderBDTime.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 86, new WD_Struct.PlunderBDTime.Factory())));
            }
            
            public static WD_Struct.PlunderBDTime.Factory Instance() {
                return WD_Struct.PlunderBDTime.Factory.selfInstance;
            }
            
            public override string repository_id() {
                return "WD_Struct.PlunderBDTime";
            }
            
            public override ReaL.Protocol Create() {
                return new WD_Struct.PlunderBDTime();
            }
        }
    }
    
    /// <summary>
    /// Same copy, compare and count-prefixed wire layout as ChatServerInfoList, over PlunderBDTime
    /// elements; elements go through the static Write and Read, not WritePacket or ReadPacket.
    /// </summary>
    [System.Serializable]
    public class PlunderBDTimeList {
        
        public System.Collections.Generic.List<PlunderBDTime> elementVector = new System.Collections.Generic.List<PlunderBDTime>();
        
        public PlunderBDTimeList() {
            this.Init();
        }
        
        public void Init() {
            this.elementVector.Clear();
        }
        
        /// <summary>
        /// Each source element becomes a new PlunderBDTime through its constructor, not
        /// CreateInstance, so copying works even before the factory is registered.
        /// </summary>
        public void CopyFrom(WD_Struct.PlunderBDTimeList arg) {
            this.Init();
            foreach(WD_Struct.PlunderBDTime var_info in arg.elementVector) {
                WD_Struct.PlunderBDTime var_newinfo = new WD_Struct.PlunderBDTime();
                var_newinfo.CopyFrom(var_info);
                this.elementVector.Add(var_newinfo);
            }
        }
        
        /// <summary>
        /// Lists of length 3 and 2 return false at once; equal lengths compare index by index
        /// through PlunderBDTime.Compare, which checks identity and then the time value.
        /// </summary>
        public bool Compare(WD_Struct.PlunderBDTimeList arg) {
            if((this.elementVector.Count != arg.elementVector.Count)) {
                return false;
            }
            bool var_result = true;
            int var_i = 0;
            for(var_i = 0; (var_i 
                        < this.elementVector.Count); var_i = (var_i + 1)) {
                WD_Struct.PlunderBDTime var_v0 = this.elementVector[var_i];
                WD_Struct.PlunderBDTime var_v1 = arg.elementVector[var_i];
                var_result = (var_result && var_v0.Compare(var_v1));
            }
            return var_result;
        }
        
        public static void Write(ReaL.Packet packet, WD_Struct.PlunderBDTimeList arg) {
            ReaL.Protocol.Write(packet, arg.elementVector.Count);
            int var_i = 0;
            for(var_i = 0; (var_i 
                        < arg.elementVector.Count); var_i = (var_i + 1)) {
                WD_Struct.PlunderBDTime var_v0 = arg.elementVector[var_i];
                WD_Struct.PlunderBDTime.Write(packet, var_v0);
            }
        }
        
        /// <summary>
        /// Clears first and builds each element with new rather than the factory; a count of 0
        /// yields an empty list.
        /// </summary>
        public static void Read(ReaL.Packet packet, ref WD_Struct.PlunderBDTimeList arg) {
            int var_i = 0;
            int var_count = 0;
            arg.elementVector.Clear();
            ReaL.Protocol.Read(packet, ref var_count);
            for(var_i = 0; (var_i < var_count); var_i = (var_i + 1)) {
                WD_Struct.PlunderBDTime var_v0 = new WD_Struct.PlunderBDTime();
                WD_Struct.PlunderBDTime.Read(packet, ref var_v0);
                arg.elementVector.Add(var_v0);
            }
        }
    }
    
    /// <summary>
    /// Carries three int fields as one ReaL.Protocol; all three are 0 after Init.
    /// </summary>
    [System.Serializable]
    public class GachaRewardInfo : ReaL.Protocol {
        
        public int m_nHeroIndex;
        
        public int m_nItemIndex;
        
        public int m_nDropValue;
        
        public GachaRewardInfo() {
        }
        
        public static WD_Struct.GachaRewardInfo CreateInstance() {
            return ((WD_Struct.GachaRewardInfo)(WD_Struct.GachaRewardInfo.Factory.Instance().getProtocol()));
        }
        
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new WD_Struct.GachaRewardInfo();
        }
        
        public override string repository_id() {
            return "WD_Struct.GachaRewardInfo";
        }
        
        public override void Init() {
            WD_Struct.GachaRewardInfo.Init(this);
        }
        
        public static void Init(WD_Struct.GachaRewardInfo self) {
            self.m_nHeroIndex = 0;
            self.m_nItemIndex = 0;
            self.m_nDropValue = 0;
        }
        
        public override ReaL.ProtocolFactory factoryObject() {
            return WD_Struct.GachaRewardInfo.Factory.Instance();
        }
        
        public void CopyFrom(WD_Struct.GachaRewardInfo arg) {
            this.m_nHeroIndex = arg.m_nHeroIndex;
            this.m_nItemIndex = arg.m_nItemIndex;
            this.m_nDropValue = arg.m_nDropValue;
        }
        
        /// <summary>
        /// All three fields must match; a difference in m_nHeroIndex alone makes the result false,
        /// and the later comparisons are short-circuited.
        /// </summary>
        public bool Compare(WD_Struct.GachaRewardInfo arg) {
            bool var_result = true;
            var_result = (var_result && (this.m_nHeroIndex == arg.m_nHeroIndex));
            var_result = (var_result && (this.m_nItemIndex == arg.m_nItemIndex));
            var_result = (var_result && (this.m_nDropValue == arg.m_nDropValue));
            return var_result;
        }
        
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            WD_Struct.GachaRewardInfo.Write(packet, this);
        }
        
        /// <summary>
        /// Copies this into a local because a class method cannot pass this by ref; the static Read
        /// fills this object's own fields.
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet) {
            WD_Struct.GachaRewardInfo var_tempObj_0 = this;
            WD_Struct.GachaRewardInfo.Read(packet, ref var_tempObj_0);
        }
        
        /// <summary>
        /// Writes three ints in the order hero index, item index, drop value; Read uses the same
        /// order, so reordering only one side would swap values when they are read back.
        /// </summary>
        public static void Write(ReaL.Packet packet, WD_Struct.GachaRewardInfo arg) {
            ReaL.Protocol.Write(packet, arg.m_nHeroIndex);
            ReaL.Protocol.Write(packet, arg.m_nItemIndex);
            ReaL.Protocol.Write(packet, arg.m_nDropValue);
        }
        
        public static void Read(ReaL.Packet packet, ref WD_Struct.GachaRewardInfo arg) {
            ReaL.Protocol.Read(packet, ref arg.m_nHeroIndex);
            ReaL.Protocol.Read(packet, ref arg.m_nItemIndex);
            ReaL.Protocol.Read(packet, ref arg.m_nDropValue);
        }
        
        /// <summary>
        /// Registered under "WD_Struct" with the number 87; Instance stays null, and CreateInstance
        /// fails, until the static Init has run.
        /// </summary>
        public class Factory : ReaL.ProtocolFactory {

            public static long count = 0;
            
            public Factory() {
            }
            
            public static WD_Struct.GachaRewardInfo.Factory selfInstance = null;
            
            public static void Init() {
                WD_Struct.GachaRewardInfo.Factory.selfInstance = ((WD_Struct.GachaRewardInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 87, new WD_Struct.GachaRewardInfo.Factory())));
            }
            
            public static WD_Struct.GachaRewardInfo.Factory Instance() {
                return WD_Struct.GachaRewardInfo.Factory.selfInstance;
            }
            
            public override string repository_id() {
                return "WD_Struct.GachaRewardInfo";
            }
            
            public override ReaL.Protocol Create() {
                return new WD_Struct.GachaRewardInfo();
            }
        }
    }
}
