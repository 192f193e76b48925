/*
 * Carries one short error code as a message in the "ProtocolTown" group. The nested Factory
 * registers with ProtocolBroker under 179 in Factory.Init and keeps the result for Instance(),
 * which CreateInstance and factoryObject rely on, so that registration comes first. WritePacket
 * sends the base Protocol part and then the code, and ReadPacket reads the code back into this
 * object.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_PROTECT_BUFF_TIME_NAK : Protocol
	{
		// 오류 코드
		public short	m_wErrorCode;

		// 생성자
		public	GSC_PROTECT_BUFF_TIME_NAK() {
		}

		// Object 생성
		public static GSC_PROTECT_BUFF_TIME_NAK CreateInstance() {
			// The result of getProtocol is cast to this class, which needs the registered factory
			// to produce it; a null factory throws.
			return (GSC_PROTECT_BUFF_TIME_NAK)(GSC_PROTECT_BUFF_TIME_NAK.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			// Prints a console line before constructing, which Factory.Create does not do.
			System.Console.Write("ProtocolCreate");
			return new GSC_PROTECT_BUFF_TIME_NAK();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK";
		}

		// Init()
		public override void	Init() {
			GSC_PROTECT_BUFF_TIME_NAK.Init(this);
		}

		// Init()
		public static void	Init(GSC_PROTECT_BUFF_TIME_NAK self) {
			// Zero is also the value of a freshly constructed object.
			self.m_wErrorCode = 0;
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return GSC_PROTECT_BUFF_TIME_NAK.Factory.Instance();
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
				// Runs the registration with 179 and the group name, and keeps the broker's
				// result, cast to Factory, as the stored instance.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						179, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK";
			}
			public override Protocol Create() {
				return new GSC_PROTECT_BUFF_TIME_NAK();
			}
		}

		// 객체 복사.
		public void CopyFrom(GSC_PROTECT_BUFF_TIME_NAK arg) {
			// A value copy of the error code; a null arg throws.
			m_wErrorCode = arg.m_wErrorCode;
		}


		// 객체 비교.
		public bool Compare(GSC_PROTECT_BUFF_TIME_NAK arg) {
			bool	bResult = true;
			// The result is true only when both codes match.
			bResult &= (m_wErrorCode == arg.m_wErrorCode);
			return bResult;
		}

		// <summary>
		// GSC_PROTECT_BUFF_TIME_NAK
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			Write(packet,(Protocol)this);
			// The base Protocol part goes into the packet before the error code.
			GSC_PROTECT_BUFF_TIME_NAK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			GSC_PROTECT_BUFF_TIME_NAK self=this;
			// A local copy of this is passed, since this cannot be passed by ref in a class; Read
			// fills the code in this object.
			GSC_PROTECT_BUFF_TIME_NAK.Read(packet, ref self);
		}

		public static void Write(Packet packet, GSC_PROTECT_BUFF_TIME_NAK arg) {
			// The single short written here is the only field Read expects.
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}


		public static void Read(Packet packet, ref GSC_PROTECT_BUFF_TIME_NAK arg) {
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
		}
	}
}
