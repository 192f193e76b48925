/*
 * Carries one short error code as a message in the "ProtocolTown" group. Factory.Init registers a
 * new Factory with ProtocolBroker under 185 and stores it. CreateInstance and factoryObject return
 * objects through that stored factory, so the registration has to happen first. WritePacket sends
 * the base Protocol part and then the code, and ReadPacket reads the code back into this object.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_EVENT_TUTORIAL_NAK : Protocol
	{
		// 오류 코드
		public short	m_wErrorCode;

		// 생성자
		public	GSC_EVENT_TUTORIAL_NAK() {
		}

		// Object 생성
		public static GSC_EVENT_TUTORIAL_NAK CreateInstance() {
			// Before Factory.Init stores a factory this throws NullReferenceException; after it,
			// the getProtocol result is cast to this class.
			return (GSC_EVENT_TUTORIAL_NAK)(GSC_EVENT_TUTORIAL_NAK.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			return new GSC_EVENT_TUTORIAL_NAK();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK";
		}

		// Init()
		public override void	Init() {
			GSC_EVENT_TUTORIAL_NAK.Init(this);
		}

		// Init()
		public static void	Init(GSC_EVENT_TUTORIAL_NAK self) {
			// Resets the code to 0, matching a newly constructed object.
			self.m_wErrorCode = 0;
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return GSC_EVENT_TUTORIAL_NAK.Factory.Instance();
		}

		// Factory
		public class Factory : ProtocolFactory
		{
			// Object 의 갯수
			public static long	count = 0;
			// constructor
			public	Factory() {
			}
			// Protocol Regist
			public static Factory selfInstance = null;
			public static void	Init() {
				// 185 goes to the broker with the group name, and the returned object is cast to
				// Factory and kept for Instance().
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						185, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK";
			}
			public override Protocol Create() {
				return new GSC_EVENT_TUTORIAL_NAK();
			}
		}

		// 객체 복사.
		public void CopyFrom(GSC_EVENT_TUTORIAL_NAK arg) {
			m_wErrorCode = arg.m_wErrorCode;
		}


		// 객체 비교.
		public bool Compare(GSC_EVENT_TUTORIAL_NAK arg) {
			bool	bResult = true;
			// The result is true only when both error codes are equal; a null arg throws.
			bResult &= (m_wErrorCode == arg.m_wErrorCode);
			return bResult;
		}

		// <summary>
		// GSC_EVENT_TUTORIAL_NAK
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			Write(packet,(Protocol)this);
			// The cast picks the base Protocol overload, so the base part precedes the error code.
			GSC_EVENT_TUTORIAL_NAK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			GSC_EVENT_TUTORIAL_NAK self=this;
			// this cannot be passed by ref inside a class, so a local copy of the reference is
			// passed and the code is stored into this same object.
			GSC_EVENT_TUTORIAL_NAK.Read(packet, ref self);
		}

		public static void Write(Packet packet, GSC_EVENT_TUTORIAL_NAK arg) {
			// One short is written, and Read must take exactly one short back.
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}


		public static void Read(Packet packet, ref GSC_EVENT_TUTORIAL_NAK arg) {
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
		}
	}
}
