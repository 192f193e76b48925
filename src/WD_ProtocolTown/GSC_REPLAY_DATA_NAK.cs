/*
 * Carries one short error code as a message in the "ProtocolTown" group. Factory.Init registers a
 * new Factory with ProtocolBroker under 182 and stores the result. CreateInstance and
 * factoryObject both read that stored factory, so Factory.Init must run first. WritePacket sends
 * the base Protocol part and then the code, and ReadPacket reads only the code back into this
 * object.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_REPLAY_DATA_NAK : Protocol
	{
		// 오류 코드
		public short	m_wErrorCode;

		// 생성자
		public	GSC_REPLAY_DATA_NAK() {
		}

		// Object 생성
		public static GSC_REPLAY_DATA_NAK CreateInstance() {
			// The getProtocol result is cast to this class; if Factory.Init has not run, this
			// throws NullReferenceException.
			return (GSC_REPLAY_DATA_NAK)(GSC_REPLAY_DATA_NAK.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			return new GSC_REPLAY_DATA_NAK();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.GSC_REPLAY_DATA_NAK";
		}

		// Init()
		public override void	Init() {
			GSC_REPLAY_DATA_NAK.Init(this);
		}

		// Init()
		public static void	Init(GSC_REPLAY_DATA_NAK self) {
			// Resets the code to 0, the same value a new object starts with.
			self.m_wErrorCode = 0;
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return GSC_REPLAY_DATA_NAK.Factory.Instance();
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
				// 182 is passed to the broker with the group name, and the returned object, cast
				// to Factory, is what Instance() hands out.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						182, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.GSC_REPLAY_DATA_NAK";
			}
			public override Protocol Create() {
				return new GSC_REPLAY_DATA_NAK();
			}
		}

		// 객체 복사.
		public void CopyFrom(GSC_REPLAY_DATA_NAK arg) {
			// Plain copy of the code; a null arg throws.
			m_wErrorCode = arg.m_wErrorCode;
		}


		// 객체 비교.
		public bool Compare(GSC_REPLAY_DATA_NAK arg) {
			bool	bResult = true;
			// The result is true only when the two codes are equal.
			bResult &= (m_wErrorCode == arg.m_wErrorCode);
			return bResult;
		}

		// <summary>
		// GSC_REPLAY_DATA_NAK
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			Write(packet,(Protocol)this);
			// The cast selects the base Protocol overload, so the base part is written ahead of
			// the code.
			GSC_REPLAY_DATA_NAK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			GSC_REPLAY_DATA_NAK self=this;
			// Because this cannot be passed by ref in a class, a local holding the same reference
			// is passed and Read stores the code into this object.
			GSC_REPLAY_DATA_NAK.Read(packet, ref self);
		}

		public static void Write(Packet packet, GSC_REPLAY_DATA_NAK arg) {
			// The field order here, one short, has to match Read.
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}


		public static void Read(Packet packet, ref GSC_REPLAY_DATA_NAK arg) {
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
		}
	}
}
