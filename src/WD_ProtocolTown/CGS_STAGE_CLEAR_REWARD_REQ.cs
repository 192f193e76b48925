/*
 * Carries one short reward index as a message in the "ProtocolTown" group. The nested Factory
 * registers a new Factory with ProtocolBroker under 186 and keeps what comes back. CreateInstance
 * and factoryObject both go through Instance(), so Factory.Init has to run first or they get null.
 * WritePacket sends the base Protocol part followed by the index, ReadPacket reads the index into
 * this object, and Init returns it to 0.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class CGS_STAGE_CLEAR_REWARD_REQ : Protocol
	{
		// 보상 받은 인덱스
		public short	m_nStageRewardIndex;

		// 생성자
		public	CGS_STAGE_CLEAR_REWARD_REQ() {
		}

		// Object 생성
		public static CGS_STAGE_CLEAR_REWARD_REQ CreateInstance() {
			// Throws NullReferenceException if Factory.Init has not stored a factory yet;
			// otherwise the getProtocol result is cast to this class.
			return (CGS_STAGE_CLEAR_REWARD_REQ)(CGS_STAGE_CLEAR_REWARD_REQ.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			// Only this instance override writes to the console; Factory.Create returns a new
			// object without output.
			return new CGS_STAGE_CLEAR_REWARD_REQ();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ";
		}

		// Init()
		public override void	Init() {
			CGS_STAGE_CLEAR_REWARD_REQ.Init(this);
		}

		// Init()
		public static void	Init(CGS_STAGE_CLEAR_REWARD_REQ self) {
			self.m_nStageRewardIndex = 0;
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return CGS_STAGE_CLEAR_REWARD_REQ.Factory.Instance();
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
				// The stored value is what the broker returns, cast to Factory; a result of
				// another type would make the cast throw InvalidCastException.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						186, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ";
			}
			public override Protocol Create() {
				return new CGS_STAGE_CLEAR_REWARD_REQ();
			}
		}

		// 객체 복사.
		public void CopyFrom(CGS_STAGE_CLEAR_REWARD_REQ arg) {
			// A plain value copy of the one field; a null arg throws.
			m_nStageRewardIndex = arg.m_nStageRewardIndex;
		}


		// 객체 비교.
		public bool Compare(CGS_STAGE_CLEAR_REWARD_REQ arg) {
			bool	bResult = true;
			// &= keeps the pattern of the other messages, and with a single field the result is
			// just whether the two indexes are equal.
			bResult &= (m_nStageRewardIndex == arg.m_nStageRewardIndex);
			return bResult;
		}

		// <summary>
		// CGS_STAGE_CLEAR_REWARD_REQ
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			// The cast chooses the base Protocol overload, so the base part comes before the index
			// in the packet.
			Write(packet,(Protocol)this);
			CGS_STAGE_CLEAR_REWARD_REQ.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			// this cannot be passed by ref in a class, so a local holding the same reference is
			// passed, and Read fills this object through it.
			CGS_STAGE_CLEAR_REWARD_REQ self=this;
			CGS_STAGE_CLEAR_REWARD_REQ.Read(packet, ref self);
		}

		public static void Write(Packet packet, CGS_STAGE_CLEAR_REWARD_REQ arg) {
			// Only the short index is written, so Read must take exactly one short at the same
			// place.
			ReaL.Protocol.Write(packet, arg.m_nStageRewardIndex);
		}


		public static void Read(Packet packet, ref CGS_STAGE_CLEAR_REWARD_REQ arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nStageRewardIndex);
		}
	}
}
