/*
 * A reply with one ProductResourceInfoList field, created at construction, to which Init,
 * CopyFrom, Compare, Write and Read all delegate. WritePacket sends the common Protocol part and
 * then the list through ProductResourceInfoList.Write; ReadPacket fills the list back through
 * ProductResourceInfoList.Read on this object. Factory.Init registers the type as id 24 and must
 * run before CreateInstance or factoryObject.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GCS_PRODUCT_RESOURCELIST_ACK : Protocol 
    {
        /// <summary>
        /// Allocated with the message so Init and CopyFrom always have a target; Read may put a new
        /// list here through its ref parameter.
        /// </summary>
        public ProductResourceInfoList	m_ResourceInfoList = new ProductResourceInfoList();

        public GCS_PRODUCT_RESOURCELIST_ACK()
        {
        }

        public static GCS_PRODUCT_RESOURCELIST_ACK CreateInstance()
        {
            return (GCS_PRODUCT_RESOURCELIST_ACK)GCS_PRODUCT_RESOURCELIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints "ProtocolCreate" and returns a new object, leaving Init uncalled.
            Console.Write("ProtocolCreate");
            return new GCS_PRODUCT_RESOURCELIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK";
        }

        public override void Init()
        {
            GCS_PRODUCT_RESOURCELIST_ACK.Init(this);
        }

        public static void Init(GCS_PRODUCT_RESOURCELIST_ACK self)
        {
            // Resets the list through its own Init instead of assigning a new one.
            self.m_ResourceInfoList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GCS_PRODUCT_RESOURCELIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GCS_PRODUCT_RESOURCELIST_ACK arg)
        {
            // How far the copy goes is up to ProductResourceInfoList.CopyFrom; this just passes
            // the source list.
            this.m_ResourceInfoList.CopyFrom((ProductResourceInfoList)arg.m_ResourceInfoList);
        }

        public Boolean Compare(GCS_PRODUCT_RESOURCELIST_ACK arg)
        {
            Boolean bResult = true;
            // Equality of the whole message is exactly the list's own Compare result.
            bResult &= this.m_ResourceInfoList.Compare((ProductResourceInfoList)arg.m_ResourceInfoList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GCS_PRODUCT_RESOURCELIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GCS_PRODUCT_RESOURCELIST_ACK obj = this;
            // Since obj refers to this, a list that Read stores through arg ends up in this
            // message's field.
            GCS_PRODUCT_RESOURCELIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GCS_PRODUCT_RESOURCELIST_ACK arg)
        {
            ProductResourceInfoList.Write(packet, (ProductResourceInfoList)arg.m_ResourceInfoList);
        }

        public static void Read(Packet packet, ref GCS_PRODUCT_RESOURCELIST_ACK arg)
        {
            ProductResourceInfoList.Read(packet, ref arg.m_ResourceInfoList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 24 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)24, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK";
            }

            public override Protocol Create()
            {
                return new GCS_PRODUCT_RESOURCELIST_ACK();
            }
        }
    }
}
