/*
 * Defines a message in the "ProtocolAuth" group with id 5 that has no fields, so all its per-field
 * methods have empty bodies. Factory.Init registers a Factory with ProtocolBroker and stores the
 * result in selfInstance. CreateInstance and factoryObject read selfInstance and so depend on that
 * call. WritePacket writes only the base Protocol part, since the static Write adds nothing.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_USER_END_LOGIN_NTF : Protocol 
    {
        public GSC_USER_END_LOGIN_NTF()
        {
        }

        public static GSC_USER_END_LOGIN_NTF CreateInstance()
        {
            return (GSC_USER_END_LOGIN_NTF)GSC_USER_END_LOGIN_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_USER_END_LOGIN_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.GSC_USER_END_LOGIN_NTF";
        }

        public override void Init()
        {
            GSC_USER_END_LOGIN_NTF.Init(this);
        }

        public static void Init(GSC_USER_END_LOGIN_NTF self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_USER_END_LOGIN_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_USER_END_LOGIN_NTF arg)
        {
        }

        public Boolean Compare(GSC_USER_END_LOGIN_NTF arg)
        {
            // There are no fields to check, so every pair of instances compares equal.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_USER_END_LOGIN_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_USER_END_LOGIN_NTF obj = this;
            // `this` cannot be passed by ref, so a local reference is used. Read would act on this
            // same object, though here it changes nothing.
            GSC_USER_END_LOGIN_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_USER_END_LOGIN_NTF arg)
        {
        }

        public static void Read(Packet packet, ref GSC_USER_END_LOGIN_NTF arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory under "ProtocolAuth" with id 5 and casts the broker's return
            /// value to Factory.
            /// </summary>
            public static void Init()
            {
                // Id 5 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)5, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_USER_END_LOGIN_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_USER_END_LOGIN_NTF();
            }
        }
    }
}
