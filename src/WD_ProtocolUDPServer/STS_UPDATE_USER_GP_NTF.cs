/*
 * Defines one notification record for the UDP server, carrying a guild sequence number, a user
 * nickname, a rank and three GP amounts. As with the guild records, its static Write and Read must
 * keep the same field order. It is created through a nested Factory that has to be initialised
 * first, and it offers field-by-field CopyFrom and Compare.
 */
using ReaL;

namespace WD_ProtocolUDPServer
{
	//#########################################################################
	//# STS_UPDATE_USER_GP_NTF
	//#########################################################################

	[System.Serializable]
	public class STS_UPDATE_USER_GP_NTF : Protocol {
		public STS_UPDATE_USER_GP_NTF() {}
		/// <summary>
		/// Depends on STS_UPDATE_USER_GP_NTF.Factory.Init having run; before that, Instance() is
		/// null and this call throws.
		/// </summary>
		new public static STS_UPDATE_USER_GP_NTF CreateInstance() {
			return (STS_UPDATE_USER_GP_NTF)Factory.Instance().getProtocol();
		}
		public override Protocol Create() {System.Console.Write("ProtocolCreate"); return new STS_UPDATE_USER_GP_NTF();}
		public override string repository_id() {return "WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF";}
		public override void Init() {Init(this);}

		public override ProtocolFactory factoryObject() 	{return Factory.Instance();}

		/// <summary>
		/// Resets the six fields to zero or an empty string.
		/// </summary>
		public static void Init(STS_UPDATE_USER_GP_NTF self)
		{
		self.m_nGuildSeq = 0;
		self.m_szUserNick = string.Empty;
		self.m_nRank = 0;
		self.m_nAddGP = 0;
		self.m_nUserGP = 0;
		self.m_nTotalGP = 0;
		}

		//################# for tool ##################
		public void CopyFrom(STS_UPDATE_USER_GP_NTF arg) {
		m_nGuildSeq = arg.m_nGuildSeq;
		m_szUserNick = arg.m_szUserNick;
		m_nRank = arg.m_nRank;
		m_nAddGP = arg.m_nAddGP;
		m_nUserGP = arg.m_nUserGP;
		m_nTotalGP = arg.m_nTotalGP;
		}

		/// <summary>
		/// Returns true only when all six fields are equal, with the nickname compared by value.
		/// </summary>
		public bool Compare(STS_UPDATE_USER_GP_NTF arg) {
			bool bterror = true;

		bterror &= (m_nGuildSeq == arg.m_nGuildSeq);

		bterror &= (m_szUserNick == arg.m_szUserNick);

		bterror &= (m_nRank == arg.m_nRank);

		bterror &= (m_nAddGP == arg.m_nAddGP);

		bterror &= (m_nUserGP == arg.m_nUserGP);

		bterror &= (m_nTotalGP == arg.m_nTotalGP);
			return bterror;
		}
		//################# for tool ##################

		public override void WritePacket(Packet packet) {
			// Writes the base Protocol part before the fields; ReadPacket reads back only the
			// fields.
			Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet) {
			STS_UPDATE_USER_GP_NTF arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// The wire order is guild seq, nick, rank, added GP, user GP and total GP, all ints except
		/// the nick. Read must follow the same order.
		/// </summary>
		public static void Write(Packet packet, STS_UPDATE_USER_GP_NTF arg) {
		Protocol.Write(packet, arg.m_nGuildSeq);
		Protocol.Write(packet, arg.m_szUserNick);
		Protocol.Write(packet, arg.m_nRank);
		Protocol.Write(packet, arg.m_nAddGP);
		Protocol.Write(packet, arg.m_nUserGP);
		Protocol.Write(packet, arg.m_nTotalGP);
		}

		/// <summary>
		/// Fills the fields in place. No relation among the added, user and total GP values is
		/// checked, so each is stored exactly as received.
		/// </summary>
		public static void Read(Packet packet, ref STS_UPDATE_USER_GP_NTF arg) {
		Protocol.Read(packet, ref arg.m_nGuildSeq);
		Protocol.Read(packet, ref arg.m_szUserNick);
		Protocol.Read(packet, ref arg.m_nRank);
		Protocol.Read(packet, ref arg.m_nAddGP);
		Protocol.Read(packet, ref arg.m_nUserGP);
		Protocol.Read(packet, ref arg.m_nTotalGP);
		}


		//#########################################################################
		//# STS_UPDATE_USER_GP_NTF Factory.
		//#########################################################################
		public class Factory : ProtocolFactory {
			public static long count;
			public Factory() {}
			static public Factory selfInstance = null;
			public static void Init() {
					// Registers under broker group "ProtocolUDPServer" at index 13; this group
					// string differs from the namespace part of repository_id.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 13, new Factory());
			}
			public static Factory Instance() { return selfInstance; }

			public override string repository_id() {return "WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF";}
			public override Protocol Create() {return new STS_UPDATE_USER_GP_NTF();}
		}


		public int m_nGuildSeq;
		public string m_szUserNick = string.Empty;
		public int m_nRank;
		public int m_nAddGP;
		public int m_nUserGP;
		public int m_nTotalGP;
		
	}
}
