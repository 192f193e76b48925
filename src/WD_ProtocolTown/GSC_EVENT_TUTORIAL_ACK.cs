/*
 * Carries three nested structures, point info, hero info and item info, as a message in the
 * "ProtocolTown" group. Each field is created along with the object, so Init, CopyFrom and Compare
 * work on the existing nested objects instead of allocating new ones. The nested Factory registers
 * with ProtocolBroker under 184 and must be initialised before CreateInstance or factoryObject is
 * used. WritePacket sends the base Protocol part and then the three structures in a fixed order,
 * and Read fills the fields back in that order.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_EVENT_TUTORIAL_ACK : Protocol
	{
		// 유저 큐브 정보
		public WD_Struct.UserPointInfo m_kPointInfo=new WD_Struct.UserPointInfo();
		// 영웅 정보
		public WD_Struct.HeroInfo m_kHeroInfo=new WD_Struct.HeroInfo();
		// 아이템 정보
		public WD_Struct.ItemInfo m_kItemInfo=new WD_Struct.ItemInfo();

		// 생성자
		public	GSC_EVENT_TUTORIAL_ACK() {
		}

		// Object 생성
		public static GSC_EVENT_TUTORIAL_ACK CreateInstance() {
			// Returns null-dependent results: if Factory.Init has not run, Instance() is null and
			// this throws.
			return (GSC_EVENT_TUTORIAL_ACK)(GSC_EVENT_TUTORIAL_ACK.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			return new GSC_EVENT_TUTORIAL_ACK();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK";
		}

		// Init()
		public override void	Init() {
			GSC_EVENT_TUTORIAL_ACK.Init(this);
		}

		// Init()
		public static void	Init(GSC_EVENT_TUTORIAL_ACK self) {
			// Each nested Init runs in turn; what each one resets is defined by its WD_Struct
			// type.
			self.m_kPointInfo.Init();
			self.m_kHeroInfo.Init();
			self.m_kItemInfo.Init();
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return GSC_EVENT_TUTORIAL_ACK.Factory.Instance();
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
				// The broker's return value, cast to Factory, becomes the instance Instance()
				// hands out for 184.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						184, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK";
			}
			public override Protocol Create() {
				return new GSC_EVENT_TUTORIAL_ACK();
			}
		}

		// 객체 복사.
		public void CopyFrom(GSC_EVENT_TUTORIAL_ACK arg) {
			// Each nested CopyFrom copies into this object's own instances, whose references stay
			// unchanged, so the two messages do not end up sharing nested objects.
			m_kPointInfo.CopyFrom(arg.m_kPointInfo);
			m_kHeroInfo.CopyFrom(arg.m_kHeroInfo);
			m_kItemInfo.CopyFrom(arg.m_kItemInfo);
		}


		// 객체 비교.
		public bool Compare(GSC_EVENT_TUTORIAL_ACK arg) {
			// &= runs all three Compare calls, and the result is true only when every nested
			// structure reports a match; a null arg throws.
			bool	bResult = true;
			bResult &= (m_kPointInfo.Compare(arg.m_kPointInfo));
			bResult &= (m_kHeroInfo.Compare(arg.m_kHeroInfo));
			bResult &= (m_kItemInfo.Compare(arg.m_kItemInfo));
			return bResult;
		}

		// <summary>
		// GSC_EVENT_TUTORIAL_ACK
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			Write(packet,(Protocol)this);
			// The base part goes out first, then the three structures written by the static Write.
			GSC_EVENT_TUTORIAL_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			GSC_EVENT_TUTORIAL_ACK self=this;
			// A local copy of this is passed because this cannot be passed by ref in a class; the
			// nested fields are read through it into this object.
			GSC_EVENT_TUTORIAL_ACK.Read(packet, ref self);
		}

		public static void Write(Packet packet, GSC_EVENT_TUTORIAL_ACK arg) {
			// The order must match Read: point info, then hero info, then item info.
			WD_Struct.UserPointInfo.Write(packet, arg.m_kPointInfo);
			WD_Struct.HeroInfo.Write(packet, arg.m_kHeroInfo);
			WD_Struct.ItemInfo.Write(packet, arg.m_kItemInfo);
		}


		public static void Read(Packet packet, ref GSC_EVENT_TUTORIAL_ACK arg) {
			// Each nested Read gets its field by ref, so it may fill the existing object or
			// replace the reference.
			WD_Struct.UserPointInfo.Read(packet, ref arg.m_kPointInfo);
			WD_Struct.HeroInfo.Read(packet, ref arg.m_kHeroInfo);
			WD_Struct.ItemInfo.Read(packet, ref arg.m_kItemInfo);
		}
	}
}
