/*
 * Carries one long sequence value, m_llSeq, as a message in the "ProtocolTown" group. Factory.Init
 * registers a new Factory with ProtocolBroker under 180 and stores the result, and Instance()
 * returns that stored object, which stays null until registration. CreateInstance and
 * factoryObject depend on it. Sending writes the base Protocol part and then m_llSeq, and
 * ReadPacket reads m_llSeq back into this object.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class CGS_REPLAY_DATA_REQ : Protocol
	{
		// Seq
		public long	m_llSeq;

		// 생성자
		public	CGS_REPLAY_DATA_REQ() {
		}

		// Object 생성
		public static CGS_REPLAY_DATA_REQ CreateInstance() {
			// The cast needs the factory registered under 180 to produce this class, as
			// Factory.Create does; a null factory makes the call throw.
			return (CGS_REPLAY_DATA_REQ)(CGS_REPLAY_DATA_REQ.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			return new CGS_REPLAY_DATA_REQ();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.CGS_REPLAY_DATA_REQ";
		}

		// Init()
		public override void	Init() {
			CGS_REPLAY_DATA_REQ.Init(this);
		}

		// Init()
		public static void	Init(CGS_REPLAY_DATA_REQ self) {
			// Puts the sequence back to 0, the value a newly constructed object has.
			self.m_llSeq = 0;
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return CGS_REPLAY_DATA_REQ.Factory.Instance();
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
				// Calling Init again replaces the stored factory with whatever the broker returns
				// for the new registration.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						180, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.CGS_REPLAY_DATA_REQ";
			}
			public override Protocol Create() {
				return new CGS_REPLAY_DATA_REQ();
			}
		}

		// 객체 복사.
		public void CopyFrom(CGS_REPLAY_DATA_REQ arg) {
			m_llSeq = arg.m_llSeq;
		}


		// 객체 비교.
		public bool Compare(CGS_REPLAY_DATA_REQ arg) {
			bool	bResult = true;
			// The result is true only when both sequences are equal; a null arg throws.
			bResult &= (m_llSeq == arg.m_llSeq);
			return bResult;
		}

		// <summary>
		// CGS_REPLAY_DATA_REQ
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			Write(packet,(Protocol)this);
			// The base Protocol part is written first, then the sequence.
			CGS_REPLAY_DATA_REQ.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			CGS_REPLAY_DATA_REQ self=this;
			// A local copy of this is passed because a class's this cannot be passed by ref; Read
			// stores m_llSeq into this same object.
			CGS_REPLAY_DATA_REQ.Read(packet, ref self);
		}

		public static void Write(Packet packet, CGS_REPLAY_DATA_REQ arg) {
			// Read has to consume exactly this one long at the same position.
			ReaL.Protocol.Write(packet, arg.m_llSeq);
		}


		public static void Read(Packet packet, ref CGS_REPLAY_DATA_REQ arg) {
			ReaL.Protocol.Read(packet, ref arg.m_llSeq);
		}
	}
}
