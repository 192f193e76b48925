/*
 * Carries a tutorial index and a skip flag as a message in the "ProtocolTown" group. The nested
 * Factory registers itself with ProtocolBroker in Factory.Init and keeps what the broker returns.
 * CreateInstance and factoryObject both reach that stored factory, so Factory.Init has to run
 * before either is used. WritePacket sends the base Protocol part and then the index and the flag,
 * and ReadPacket reads those two fields back in the same order.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class CGS_EVENT_TUTORIAL_REQ : Protocol
	{
		// Tutorial 인덱스
		public short	m_nTutorialIndex;
		// 튜토리얼 넘기기 여부(0:선택 완료, 1:튜토리얼 넘기기)
		public byte	m_bySkip;

		// 생성자
		public	CGS_EVENT_TUTORIAL_REQ() {
		}

		// Object 생성
		public static CGS_EVENT_TUTORIAL_REQ CreateInstance() {
			// The object comes from the registered factory's getProtocol and is cast here; if
			// Factory.Init has not run, Instance() returns null and this call throws
			// NullReferenceException.
			return (CGS_EVENT_TUTORIAL_REQ)(CGS_EVENT_TUTORIAL_REQ.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			// Unlike Factory.Create, this override prints a console line before constructing.
			System.Console.Write("ProtocolCreate");
			return new CGS_EVENT_TUTORIAL_REQ();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ";
		}

		// Init()
		public override void	Init() {
			CGS_EVENT_TUTORIAL_REQ.Init(this);
		}

		// Init()
		public static void	Init(CGS_EVENT_TUTORIAL_REQ self) {
			self.m_nTutorialIndex = 0;
			// Zero is the value a new object already has, and by the field's comment it means
			// selection done.
			self.m_bySkip = 0;
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return CGS_EVENT_TUTORIAL_REQ.Factory.Instance();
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
				// Keeps the broker's return value, cast to Factory, as the one instance Instance()
				// hands out; 183 is passed with the group name, and each message class here passes
				// a different number.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						183, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ";
			}
			public override Protocol Create() {
				return new CGS_EVENT_TUTORIAL_REQ();
			}
		}

		// 객체 복사.
		public void CopyFrom(CGS_EVENT_TUTORIAL_REQ arg) {
			m_nTutorialIndex = arg.m_nTutorialIndex;
			m_bySkip = arg.m_bySkip;
		}


		// 객체 비교.
		public bool Compare(CGS_EVENT_TUTORIAL_REQ arg) {
			bool	bResult = true;
			// &= evaluates both comparisons, so the result is true only when index and flag both
			// match; a null arg throws.
			bResult &= (m_nTutorialIndex == arg.m_nTutorialIndex);
			bResult &= (m_bySkip == arg.m_bySkip);
			return bResult;
		}

		// <summary>
		// CGS_EVENT_TUTORIAL_REQ
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			// The cast selects the base Protocol overload of Write, so the base part goes into the
			// packet before this message's fields.
			Write(packet,(Protocol)this);
			CGS_EVENT_TUTORIAL_REQ.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			// In a class, this cannot be passed by ref, so a local copy of the reference is
			// passed; Read assigns fields through it, which fills this same object.
			CGS_EVENT_TUTORIAL_REQ self=this;
			CGS_EVENT_TUTORIAL_REQ.Read(packet, ref self);
		}

		public static void Write(Packet packet, CGS_EVENT_TUTORIAL_REQ arg) {
			// The order must match Read: the short index first, then the skip byte.
			ReaL.Protocol.Write(packet, arg.m_nTutorialIndex);
			ReaL.Protocol.Write(packet, arg.m_bySkip);
		}


		public static void Read(Packet packet, ref CGS_EVENT_TUTORIAL_REQ arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nTutorialIndex);
			ReaL.Protocol.Read(packet, ref arg.m_bySkip);
		}
	}
}
