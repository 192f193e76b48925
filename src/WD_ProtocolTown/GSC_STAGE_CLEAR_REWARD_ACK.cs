/*
 * Carries a gift list as a message in the "ProtocolTown" group. The list object is created with
 * the message, and Init, CopyFrom and Compare call into it, not into a new one. The nested Factory
 * registers with ProtocolBroker under 187 and stores the result, which CreateInstance and
 * factoryObject need, so Factory.Init has to run first. WritePacket sends the base Protocol part
 * and then the list through GiftInfoList.Write, and Read fills it back through GiftInfoList.Read.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_STAGE_CLEAR_REWARD_ACK : Protocol
	{
		// 아이템 정보
		public WD_Struct.GiftInfoList m_kGiftList=new WD_Struct.GiftInfoList();

		// 생성자
		public	GSC_STAGE_CLEAR_REWARD_ACK() {
		}

		// Object 생성
		public static GSC_STAGE_CLEAR_REWARD_ACK CreateInstance() {
			// Throws NullReferenceException while Instance() is still null; otherwise casts the
			// getProtocol result to this class.
			return (GSC_STAGE_CLEAR_REWARD_ACK)(GSC_STAGE_CLEAR_REWARD_ACK.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			return new GSC_STAGE_CLEAR_REWARD_ACK();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK";
		}

		// Init()
		public override void	Init() {
			GSC_STAGE_CLEAR_REWARD_ACK.Init(this);
		}

		// Init()
		public static void	Init(GSC_STAGE_CLEAR_REWARD_ACK self) {
			// The list's own Init decides what is cleared; this message only forwards the call.
			self.m_kGiftList.Init();
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return GSC_STAGE_CLEAR_REWARD_ACK.Factory.Instance();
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
				// The broker's return value for 187 is cast to Factory and kept as the stored
				// instance.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						187, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK";
			}
			public override Protocol Create() {
				return new GSC_STAGE_CLEAR_REWARD_ACK();
			}
		}

		// 객체 복사.
		public void CopyFrom(GSC_STAGE_CLEAR_REWARD_ACK arg) {
			// Copies into the existing list object, whose reference stays the same, so the two
			// messages do not share one list.
			m_kGiftList.CopyFrom(arg.m_kGiftList);
		}


		// 객체 비교.
		public bool Compare(GSC_STAGE_CLEAR_REWARD_ACK arg) {
			bool	bResult = true;
			// The result is whatever the list's Compare reports; a null arg throws.
			bResult &= (m_kGiftList.Compare(arg.m_kGiftList));
			return bResult;
		}

		// <summary>
		// GSC_STAGE_CLEAR_REWARD_ACK
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			Write(packet,(Protocol)this);
			// The base part comes first, then the list.
			GSC_STAGE_CLEAR_REWARD_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			GSC_STAGE_CLEAR_REWARD_ACK self=this;
			// A local copy of this is passed, since this cannot be passed by ref in a class; the
			// list is read through it into this object.
			GSC_STAGE_CLEAR_REWARD_ACK.Read(packet, ref self);
		}

		public static void Write(Packet packet, GSC_STAGE_CLEAR_REWARD_ACK arg) {
			WD_Struct.GiftInfoList.Write(packet, arg.m_kGiftList);
		}


		public static void Read(Packet packet, ref GSC_STAGE_CLEAR_REWARD_ACK arg) {
			// The list field is passed by ref, so GiftInfoList.Read may fill the existing list or
			// replace the reference.
			WD_Struct.GiftInfoList.Read(packet, ref arg.m_kGiftList);
		}
	}
}
