/*
 * Defines a message in the "ProtocolTown" group that has no fields of its own. Init, CopyFrom,
 * Write and Read do nothing, and Compare returns true for any argument, so the packet carries only
 * the base Protocol part written by WritePacket. The nested Factory registers under 181 with
 * ProtocolBroker and must be initialised before CreateInstance or factoryObject is used.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_REPLAY_DATA_ACK : Protocol
	{

		// 생성자
		public	GSC_REPLAY_DATA_ACK() {
		}

		// Object 생성
		public static GSC_REPLAY_DATA_ACK CreateInstance() {
			// Throws NullReferenceException if Factory.Init has not run, because Instance() is
			// still null.
			return (GSC_REPLAY_DATA_ACK)(GSC_REPLAY_DATA_ACK.Factory.Instance().getProtocol());
		}

		// Create()
		public override Protocol Create() {
			System.Console.Write("ProtocolCreate");
			return new GSC_REPLAY_DATA_ACK();
		}

		// repository_id
		public override string repository_id() {
			return "WD_ProtocolTown.GSC_REPLAY_DATA_ACK";
		}

		// Init()
		public override void	Init() {
			GSC_REPLAY_DATA_ACK.Init(this);
		}

		// Init()
		public static void	Init(GSC_REPLAY_DATA_ACK self) {
		}

		// factory()
		public override ProtocolFactory factoryObject() {
			return GSC_REPLAY_DATA_ACK.Factory.Instance();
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
				// The broker's return value for 181 is cast to Factory and becomes the stored
				// instance.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", 
						181, new Factory());
			}
			// instance()
			public static Factory	Instance() {
				return selfInstance;
			}
			// Create()
			public override string repository_id() {
				return "WD_ProtocolTown.GSC_REPLAY_DATA_ACK";
			}
			public override Protocol Create() {
				return new GSC_REPLAY_DATA_ACK();
			}
		}

		// 객체 복사.
		public void CopyFrom(GSC_REPLAY_DATA_ACK arg) {
		}


		// 객체 비교.
		public bool Compare(GSC_REPLAY_DATA_ACK arg) {
			// With no fields, the result is always true.
			bool	bResult = true;
			return bResult;
		}

		// <summary>
		// GSC_REPLAY_DATA_ACK
		// </summary>
		// <param name="packet"></param>
		public override void WritePacket(Packet packet) {
			// Only the base Protocol part ends up in the packet, because the static Write below
			// writes nothing.
			Write(packet,(Protocol)this);
			GSC_REPLAY_DATA_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet) {
			GSC_REPLAY_DATA_ACK self=this;
			// Read reads nothing, so this object is unchanged apart from what happened before the
			// call.
			GSC_REPLAY_DATA_ACK.Read(packet, ref self);
		}

		/// <summary>
		/// Empty to match Read, which also takes nothing from the packet.
		/// </summary>
		public static void Write(Packet packet, GSC_REPLAY_DATA_ACK arg) {
		}


		public static void Read(Packet packet, ref GSC_REPLAY_DATA_ACK arg) {
		}
	}
}
