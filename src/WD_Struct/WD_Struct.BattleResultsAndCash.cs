namespace WD_Struct
{
	[System.Serializable]
	public class PVPAttackerResultInfo : ReaL.Protocol
	{
		public short m_nTickTime = new short();
		public byte m_nDestroyRate = new byte();
		public short m_nAddBattlePoint = new short();
		public byte m_byAddMiniGamePoint = new byte();
		public ServerAddRewardInfo m_kAddRewardInfo = new ServerAddRewardInfo();
		public PlunderResourceInfo m_kPlunderInfo = new PlunderResourceInfo();
		public DestroyResourceInfo m_kDestroyInfo = new DestroyResourceInfo();
		public AcquireResourceInfo m_kAcquireResourceInfo = new AcquireResourceInfo();
		public RecoveryHeroList m_kRecoveryHeroList = new RecoveryHeroList();
		
		public PVPAttackerResultInfo()
		{}

		// Create named constructor idiom
		public static PVPAttackerResultInfo CreateInstance()
		{
			// The cast assumes the factory registered under this type's ID hands back a
			// PVPAttackerResultInfo. Factory.Instance() stays null until Factory.Init() has run,
			// so calling this before registration throws NullReferenceException.
			return (PVPAttackerResultInfo)WD_Struct.PVPAttackerResultInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			// This path writes "ProtocolCreate" to the console on every call, but Factory.Create
			// below builds the same object without any output.
			System.Console.Write("ProtocolCreate");
			return new PVPAttackerResultInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.PVPAttackerResultInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			// Forwards to the static overload so that both the virtual and the static entry points
			// reset the same fields.
			Init(this);
		}

		/// <summary>
		/// Nested members are reset in place through their own Init rather than replaced. Any
		/// outside reference to m_kPlunderInfo or the other nested members still points at the live
		/// object after a reset.
		/// </summary>
		public static void Init(PVPAttackerResultInfo self)
		{
			self.m_nTickTime = (short)0;
			self.m_nDestroyRate = (byte)0;
			self.m_nAddBattlePoint = (short)0;
			self.m_byAddMiniGamePoint = (byte)0;
			self.m_kAddRewardInfo.Init();
			self.m_kPlunderInfo.Init();
			self.m_kDestroyInfo.Init();
			self.m_kAcquireResourceInfo.Init();
			self.m_kRecoveryHeroList.Init();
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		/// <summary>
		/// Value fields are assigned directly and nested members copy into the objects this
		/// instance already owns. No nested reference is shared with arg afterwards. A null arg
		/// throws.
		/// </summary>
		public void CopyFrom(PVPAttackerResultInfo arg)
		{
			this.m_nTickTime = arg.m_nTickTime;
			this.m_nDestroyRate = arg.m_nDestroyRate;
			this.m_nAddBattlePoint = arg.m_nAddBattlePoint;
			this.m_byAddMiniGamePoint = arg.m_byAddMiniGamePoint;
			this.m_kAddRewardInfo.CopyFrom(arg.m_kAddRewardInfo);
			this.m_kPlunderInfo.CopyFrom(arg.m_kPlunderInfo);
			this.m_kDestroyInfo.CopyFrom(arg.m_kDestroyInfo);
			this.m_kAcquireResourceInfo.CopyFrom(arg.m_kAcquireResourceInfo);
			this.m_kRecoveryHeroList.CopyFrom(arg.m_kRecoveryHeroList);
		}
		public bool Compare(PVPAttackerResultInfo arg)
		{
			// The non-short-circuit &= evaluates every field even after a mismatch, so each nested
			// Compare always runs. The result is true only when all nine members match.
			bool bResult = true;
			bResult &= this.m_nTickTime == arg.m_nTickTime;
			bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
			bResult &= this.m_nAddBattlePoint == arg.m_nAddBattlePoint;
			bResult &= this.m_byAddMiniGamePoint == arg.m_byAddMiniGamePoint;
			bResult &= this.m_kAddRewardInfo.Compare(arg.m_kAddRewardInfo);
			bResult &= this.m_kPlunderInfo.Compare(arg.m_kPlunderInfo);
			bResult &= this.m_kDestroyInfo.Compare(arg.m_kDestroyInfo);
			bResult &= this.m_kAcquireResourceInfo.Compare(arg.m_kAcquireResourceInfo);
			bResult &= this.m_kRecoveryHeroList.Compare(arg.m_kRecoveryHeroList);
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			// The base protocol data goes into the packet first and the fields follow. Write and
			// Read below must keep the same field order and types, or every later field is
			// misread.
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			// `this` cannot be passed by ref in a class, so a local copy of the reference is used.
			// Read fills the fields of this same object.
			PVPAttackerResultInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Wire order: tick time (short), destroy rate (byte), battle points (short), mini-game
		/// points (byte), then the five nested blocks. Read must mirror this sequence exactly.
		/// </summary>
		public static void Write(ReaL.Packet packet, PVPAttackerResultInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nTickTime);
			ReaL.Protocol.Write(packet, arg.m_nDestroyRate);
			ReaL.Protocol.Write(packet, arg.m_nAddBattlePoint);
			ReaL.Protocol.Write(packet, arg.m_byAddMiniGamePoint);
			WD_Struct.ServerAddRewardInfo.Write(packet, arg.m_kAddRewardInfo);
			WD_Struct.PlunderResourceInfo.Write(packet, arg.m_kPlunderInfo);
			WD_Struct.DestroyResourceInfo.Write(packet, arg.m_kDestroyInfo);
			WD_Struct.AcquireResourceInfo.Write(packet, arg.m_kAcquireResourceInfo);
			WD_Struct.RecoveryHeroList.Write(packet, arg.m_kRecoveryHeroList);
		}
		/// <summary>
		/// Field order must match Write one for one. The short fields carry -32768..32767 and the
		/// byte fields 0..255.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref PVPAttackerResultInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nTickTime);
			ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate);
			ReaL.Protocol.Read(packet, ref arg.m_nAddBattlePoint);
			ReaL.Protocol.Read(packet, ref arg.m_byAddMiniGamePoint);
			WD_Struct.ServerAddRewardInfo.Read(packet, ref arg.m_kAddRewardInfo);
			WD_Struct.PlunderResourceInfo.Read(packet, ref arg.m_kPlunderInfo);
			WD_Struct.DestroyResourceInfo.Read(packet, ref arg.m_kDestroyInfo);
			WD_Struct.AcquireResourceInfo.Read(packet, ref arg.m_kAcquireResourceInfo);
			WD_Struct.RecoveryHeroList.Read(packet, ref arg.m_kRecoveryHeroList);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			/// <summary>
			/// Nothing in this file reads or changes this counter.
			/// </summary>
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// Registers under the "WD_Struct" group with ID 67. Each type here takes the next
				// ID (67 through 74), and the IDs must stay unique within the group, or two types
				// collide when a packet is matched to its factory.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 67, new Factory());
			}
			public new static Factory Instance()
			{
				// Returns null until Init has registered the factory.
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.PVPAttackerResultInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new PVPAttackerResultInfo();
			}
		}

	} // class PVPAttackerResultInfo
	[System.Serializable]
	public class PVPDefenderResultInfo : ReaL.Protocol
	{
		public short m_nTickTime = new short();
		public byte m_nDestroyRate = new byte();
		public short m_nAddBattlePoint = new short();
		public byte m_byAddMiniGamePoint = new byte();
		public int m_nRealEnterSoulReward = new int();
		public AcquireResourceInfo m_kAcquireResourceInfo = new AcquireResourceInfo();
		
		public PVPDefenderResultInfo()
		{}

		// Create named constructor idiom
		public static PVPDefenderResultInfo CreateInstance()
		{
			// Returns null-dereferences if Factory.Init() for ID 68 has not run yet.
			return (PVPDefenderResultInfo)WD_Struct.PVPDefenderResultInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new PVPDefenderResultInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.PVPDefenderResultInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Only the acquire-resource block is nested here. It is reset in place so that existing
		/// references to it stay valid.
		/// </summary>
		public static void Init(PVPDefenderResultInfo self)
		{
			self.m_nTickTime = (short)0;
			self.m_nDestroyRate = (byte)0;
			self.m_nAddBattlePoint = (short)0;
			self.m_byAddMiniGamePoint = (byte)0;
			self.m_nRealEnterSoulReward = 0;
			self.m_kAcquireResourceInfo.Init();
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public void CopyFrom(PVPDefenderResultInfo arg)
		{
			this.m_nTickTime = arg.m_nTickTime;
			this.m_nDestroyRate = arg.m_nDestroyRate;
			this.m_nAddBattlePoint = arg.m_nAddBattlePoint;
			this.m_byAddMiniGamePoint = arg.m_byAddMiniGamePoint;
			this.m_nRealEnterSoulReward = arg.m_nRealEnterSoulReward;
			this.m_kAcquireResourceInfo.CopyFrom(arg.m_kAcquireResourceInfo);
		}
		/// <summary>
		/// Every field is checked even after a mismatch. m_nRealEnterSoulReward is an int, so it is
		/// compared across its full 32-bit range.
		/// </summary>
		public bool Compare(PVPDefenderResultInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_nTickTime == arg.m_nTickTime;
			bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
			bResult &= this.m_nAddBattlePoint == arg.m_nAddBattlePoint;
			bResult &= this.m_byAddMiniGamePoint == arg.m_byAddMiniGamePoint;
			bResult &= this.m_nRealEnterSoulReward == arg.m_nRealEnterSoulReward;
			bResult &= this.m_kAcquireResourceInfo.Compare(arg.m_kAcquireResourceInfo);
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			PVPDefenderResultInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Wire order: tick time, destroy rate, battle points, mini-game points, soul reward (int),
		/// acquire-resource block. It must match Read below.
		/// </summary>
		public static void Write(ReaL.Packet packet, PVPDefenderResultInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nTickTime);
			ReaL.Protocol.Write(packet, arg.m_nDestroyRate);
			ReaL.Protocol.Write(packet, arg.m_nAddBattlePoint);
			ReaL.Protocol.Write(packet, arg.m_byAddMiniGamePoint);
			ReaL.Protocol.Write(packet, arg.m_nRealEnterSoulReward);
			WD_Struct.AcquireResourceInfo.Write(packet, arg.m_kAcquireResourceInfo);
		}
		public static void Read(ReaL.Packet packet, ref PVPDefenderResultInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nTickTime);
			ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate);
			ReaL.Protocol.Read(packet, ref arg.m_nAddBattlePoint);
			ReaL.Protocol.Read(packet, ref arg.m_byAddMiniGamePoint);
			ReaL.Protocol.Read(packet, ref arg.m_nRealEnterSoulReward);
			WD_Struct.AcquireResourceInfo.Read(packet, ref arg.m_kAcquireResourceInfo);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 68 in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 68, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.PVPDefenderResultInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new PVPDefenderResultInfo();
			}
		}

	} // class PVPDefenderResultInfo
	[System.Serializable]
	public class StageResultInfo : ReaL.Protocol
	{
		public byte m_nDestroyRate = new byte();
		public byte m_byAddMiniGamePoint = new byte();
		public ServerAddRewardInfo m_kAddRewardInfo = new ServerAddRewardInfo();
		public DestroyResourceInfo m_kDefaultInfo = new DestroyResourceInfo();
		public DestroyResourceInfo m_kFirstClearInfo = new DestroyResourceInfo();
		public AcquireResourceInfo m_kAcquireInfo = new AcquireResourceInfo();
		public RecoveryHeroList m_kRecoveryHeroList = new RecoveryHeroList();
		
		public StageResultInfo()
		{}

		// Create named constructor idiom
		public static StageResultInfo CreateInstance()
		{
			return (StageResultInfo)WD_Struct.StageResultInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new StageResultInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.StageResultInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Both m_kDefaultInfo and m_kFirstClearInfo are DestroyResourceInfo, so each is reset
		/// separately.
		/// </summary>
		public static void Init(StageResultInfo self)
		{
			self.m_nDestroyRate = (byte)0;
			self.m_byAddMiniGamePoint = (byte)0;
			self.m_kAddRewardInfo.Init();
			self.m_kDefaultInfo.Init();
			self.m_kFirstClearInfo.Init();
			self.m_kAcquireInfo.Init();
			self.m_kRecoveryHeroList.Init();
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public void CopyFrom(StageResultInfo arg)
		{
			this.m_nDestroyRate = arg.m_nDestroyRate;
			this.m_byAddMiniGamePoint = arg.m_byAddMiniGamePoint;
			this.m_kAddRewardInfo.CopyFrom(arg.m_kAddRewardInfo);
			this.m_kDefaultInfo.CopyFrom(arg.m_kDefaultInfo);
			this.m_kFirstClearInfo.CopyFrom(arg.m_kFirstClearInfo);
			this.m_kAcquireInfo.CopyFrom(arg.m_kAcquireInfo);
			this.m_kRecoveryHeroList.CopyFrom(arg.m_kRecoveryHeroList);
		}
		public bool Compare(StageResultInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
			bResult &= this.m_byAddMiniGamePoint == arg.m_byAddMiniGamePoint;
			bResult &= this.m_kAddRewardInfo.Compare(arg.m_kAddRewardInfo);
			bResult &= this.m_kDefaultInfo.Compare(arg.m_kDefaultInfo);
			bResult &= this.m_kFirstClearInfo.Compare(arg.m_kFirstClearInfo);
			bResult &= this.m_kAcquireInfo.Compare(arg.m_kAcquireInfo);
			bResult &= this.m_kRecoveryHeroList.Compare(arg.m_kRecoveryHeroList);
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			StageResultInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// The two DestroyResourceInfo blocks share a type, so only their order tells them apart on
		/// the wire. Swapping them here or in Read silently exchanges default and first-clear
		/// values.
		/// </summary>
		public static void Write(ReaL.Packet packet, StageResultInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nDestroyRate);
			ReaL.Protocol.Write(packet, arg.m_byAddMiniGamePoint);
			WD_Struct.ServerAddRewardInfo.Write(packet, arg.m_kAddRewardInfo);
			WD_Struct.DestroyResourceInfo.Write(packet, arg.m_kDefaultInfo);
			WD_Struct.DestroyResourceInfo.Write(packet, arg.m_kFirstClearInfo);
			WD_Struct.AcquireResourceInfo.Write(packet, arg.m_kAcquireInfo);
			WD_Struct.RecoveryHeroList.Write(packet, arg.m_kRecoveryHeroList);
		}
		public static void Read(ReaL.Packet packet, ref StageResultInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate);
			ReaL.Protocol.Read(packet, ref arg.m_byAddMiniGamePoint);
			WD_Struct.ServerAddRewardInfo.Read(packet, ref arg.m_kAddRewardInfo);
			WD_Struct.DestroyResourceInfo.Read(packet, ref arg.m_kDefaultInfo);
			WD_Struct.DestroyResourceInfo.Read(packet, ref arg.m_kFirstClearInfo);
			WD_Struct.AcquireResourceInfo.Read(packet, ref arg.m_kAcquireInfo);
			WD_Struct.RecoveryHeroList.Read(packet, ref arg.m_kRecoveryHeroList);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 69 in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 69, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.StageResultInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new StageResultInfo();
			}
		}

	} // class StageResultInfo
	[System.Serializable]
	public class DefenceStageResultInfo : ReaL.Protocol
	{
		/// <summary>
		/// Although the name suggests a flag, m_bResult is a byte, so it is sent and compared as
		/// any value from 0 to 255.
		/// </summary>
		public byte m_bResult = new byte();
		public byte m_nDestroyRate = new byte();
		public short m_nPlayTime = new short();
		public byte m_byAddMiniGamePoint = new byte();
		
		public DefenceStageResultInfo()
		{}

		// Create named constructor idiom
		public static DefenceStageResultInfo CreateInstance()
		{
			return (DefenceStageResultInfo)WD_Struct.DefenceStageResultInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new DefenceStageResultInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.DefenceStageResultInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		public static void Init(DefenceStageResultInfo self)
		{
			self.m_bResult = (byte)0;
			self.m_nDestroyRate = (byte)0;
			self.m_nPlayTime = (short)0;
			self.m_byAddMiniGamePoint = (byte)0;
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public void CopyFrom(DefenceStageResultInfo arg)
		{
			this.m_bResult = arg.m_bResult;
			this.m_nDestroyRate = arg.m_nDestroyRate;
			this.m_nPlayTime = arg.m_nPlayTime;
			this.m_byAddMiniGamePoint = arg.m_byAddMiniGamePoint;
		}
		public bool Compare(DefenceStageResultInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_bResult == arg.m_bResult;
			bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
			bResult &= this.m_nPlayTime == arg.m_nPlayTime;
			bResult &= this.m_byAddMiniGamePoint == arg.m_byAddMiniGamePoint;
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			DefenceStageResultInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Four fixed-size fields: byte, byte, short, byte. The message has no nested blocks.
		/// </summary>
		public static void Write(ReaL.Packet packet, DefenceStageResultInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_bResult);
			ReaL.Protocol.Write(packet, arg.m_nDestroyRate);
			ReaL.Protocol.Write(packet, arg.m_nPlayTime);
			ReaL.Protocol.Write(packet, arg.m_byAddMiniGamePoint);
		}
		public static void Read(ReaL.Packet packet, ref DefenceStageResultInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_bResult);
			ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate);
			ReaL.Protocol.Read(packet, ref arg.m_nPlayTime);
			ReaL.Protocol.Read(packet, ref arg.m_byAddMiniGamePoint);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 70 in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 70, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.DefenceStageResultInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new DefenceStageResultInfo();
			}
		}

	} // class DefenceStageResultInfo
	[System.Serializable]
	public class PlunderItemInfo : ReaL.Protocol
	{
		public int m_dwItemIndex = new int();
		public byte m_nDropDestroyRate = new byte();
		
		public PlunderItemInfo()
		{}

		// Create named constructor idiom
		public static PlunderItemInfo CreateInstance()
		{
			return (PlunderItemInfo)WD_Struct.PlunderItemInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new PlunderItemInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.PlunderItemInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// m_dwItemIndex is a signed int despite its prefix, so values above int.MaxValue cannot be
		/// represented.
		/// </summary>
		public static void Init(PlunderItemInfo self)
		{
			self.m_dwItemIndex = 0;
			self.m_nDropDestroyRate = (byte)0;
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public void CopyFrom(PlunderItemInfo arg)
		{
			this.m_dwItemIndex = arg.m_dwItemIndex;
			this.m_nDropDestroyRate = arg.m_nDropDestroyRate;
		}
		public bool Compare(PlunderItemInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_dwItemIndex == arg.m_dwItemIndex;
			bResult &= this.m_nDropDestroyRate == arg.m_nDropDestroyRate;
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			PlunderItemInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Item index (int) then drop-destroy rate (byte). PlunderItemInfoList writes elements
		/// through this method with no per-element header.
		/// </summary>
		public static void Write(ReaL.Packet packet, PlunderItemInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_dwItemIndex);
			ReaL.Protocol.Write(packet, arg.m_nDropDestroyRate);
		}
		public static void Read(ReaL.Packet packet, ref PlunderItemInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_dwItemIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nDropDestroyRate);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 71 in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 71, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.PlunderItemInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new PlunderItemInfo();
			}
		}

	} // class PlunderItemInfo
	[System.Serializable]
	public class PlunderItemInfoList
	{
		public System.Collections.Generic.List<PlunderItemInfo> elementVector = new System.Collections.Generic.List<PlunderItemInfo>();
	
		public PlunderItemInfoList()
		{
			// Starts empty; Init only clears the list.
			Init();
		}

		public void Init()
		{
			this.elementVector.Clear();
		}
		/// <summary>
		/// Clears first, then deep-copies each element into a new PlunderItemInfo. Later changes to
		/// arg's items do not show up here. Copying a list into itself would clear it before
		/// iterating, leaving it empty.
		/// </summary>
		public void CopyFrom(PlunderItemInfoList arg)
		{
			Init();
			foreach (PlunderItemInfo arg_data in arg.elementVector)
			{
				PlunderItemInfo data = new PlunderItemInfo();
				data.CopyFrom(arg_data);
				elementVector.Add(data);
			}
		}
		public bool Compare(PlunderItemInfoList arg)
		{
			// Lists of different length are unequal without checking elements. Equal-length lists
			// are compared position by position, so the same items in another order count as
			// different.
			if (elementVector.Count != arg.elementVector.Count)
				return false;
		
			bool is_same = true;
			int i = 0;

			for (i = 0; i < elementVector.Count; i++)
			{
				PlunderItemInfo data1 = elementVector[i];
				PlunderItemInfo data2 = arg.elementVector[i];
				is_same &= data1.Compare(data2);
			}
			return is_same;
		}
		public static void Write(ReaL.Packet packet, PlunderItemInfoList arg)
		{
			// The element count goes first as an int and the elements follow in list order. An
			// empty list writes only the count 0.
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i)
			{
				PlunderItemInfo data = arg.elementVector[i];
				PlunderItemInfo.Write(packet, data);
			}
		}
		public static void Read(ReaL.Packet packet, ref PlunderItemInfoList arg)
		{
			int i = 0; 
			int size = 0;
			// Any previous contents are dropped, so Read replaces the list rather than appending
			// to it.
			arg.elementVector.Clear();
			{
				ReaL.Protocol.Read(packet, ref size);
				// A count of 0 or a negative count reads no elements and leaves the list empty.
				// Each element is read with PlunderItemInfo.Read, so the elements carry no
				// base-protocol header.
				for (i = 0; i < size; ++i)
				{
					PlunderItemInfo data = new PlunderItemInfo();
					PlunderItemInfo.Read(packet, ref data);
					arg.elementVector.Add(data);
				}
			}
		}
	} // class PlunderItemInfoList

	[System.Serializable]
	public class RankingInfo : ReaL.Protocol
	{
		public int m_nPVPRanking = new int();
		
		public RankingInfo()
		{}

		// Create named constructor idiom
		public static RankingInfo CreateInstance()
		{
			return (RankingInfo)WD_Struct.RankingInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new RankingInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.RankingInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Zero is the reset value of the ranking.
		/// </summary>
		public static void Init(RankingInfo self)
		{
			self.m_nPVPRanking = 0;
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public void CopyFrom(RankingInfo arg)
		{
			this.m_nPVPRanking = arg.m_nPVPRanking;
		}
		public bool Compare(RankingInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_nPVPRanking == arg.m_nPVPRanking;
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			RankingInfo self = this;
			Read(packet, ref self);
		}
		public static void Write(ReaL.Packet packet, RankingInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nPVPRanking);
		}
		public static void Read(ReaL.Packet packet, ref RankingInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nPVPRanking);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 72 in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 72, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.RankingInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new RankingInfo();
			}
		}

	} // class RankingInfo
	[System.Serializable]
	public class ReqInitCashItemInfo : ReaL.Protocol
	{
		public byte m_byStoreType = new byte();
		/// <summary>
		/// Starts as an empty string rather than null, and Init restores that.
		/// </summary>
		public string m_szProductID = string.Empty;
		
		public ReqInitCashItemInfo()
		{}

		// Create named constructor idiom
		public static ReqInitCashItemInfo CreateInstance()
		{
			return (ReqInitCashItemInfo)WD_Struct.ReqInitCashItemInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new ReqInitCashItemInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.ReqInitCashItemInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		public static void Init(ReqInitCashItemInfo self)
		{
			self.m_byStoreType = (byte)0;
			self.m_szProductID = string.Empty;
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public void CopyFrom(ReqInitCashItemInfo arg)
		{
			this.m_byStoreType = arg.m_byStoreType;
			// Strings are immutable, so sharing the reference has the same effect as a copy.
			this.m_szProductID = arg.m_szProductID;
		}
		public bool Compare(ReqInitCashItemInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_byStoreType == arg.m_byStoreType;
			// The string == operator compares contents, not references.
			bResult &= this.m_szProductID == arg.m_szProductID;
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			ReqInitCashItemInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Store type (byte) then product ID (string). Read must take the same two fields in the
		/// same order.
		/// </summary>
		public static void Write(ReaL.Packet packet, ReqInitCashItemInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_byStoreType);
			ReaL.Protocol.Write(packet, arg.m_szProductID);
		}
		public static void Read(ReaL.Packet packet, ref ReqInitCashItemInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_byStoreType);
			ReaL.Protocol.Read(packet, ref arg.m_szProductID);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 73 in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 73, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.ReqInitCashItemInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new ReqInitCashItemInfo();
			}
		}

	} // class ReqInitCashItemInfo
	[System.Serializable]
	public class ReqVerifyCashItemInfo : ReaL.Protocol
	{
		public byte m_byStoreType = new byte();
		public string m_szProductID = string.Empty;
		public string m_szTransactionID = string.Empty;
		public string m_szToken = string.Empty;
		
		public ReqVerifyCashItemInfo()
		{}

		// Create named constructor idiom
		public static ReqVerifyCashItemInfo CreateInstance()
		{
			return (ReqVerifyCashItemInfo)WD_Struct.ReqVerifyCashItemInfo.Factory.Instance().getProtocol();
		}


		/**
		* This function is used by ProtocolBroker to create an instance of the class.
		* No other costomer programmer should be using this function.
		*
		* @return new Protocoled type of this class.
		*/
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new ReqVerifyCashItemInfo();
		}

		/**
		* @return this class's ID repository.
		*/
		public override string repository_id()
		{
			return "WD_Struct.ReqVerifyCashItemInfo";
		}

		/**
		* This function is used to inhirit and reimplemente the base class's virtual function.
		*/
		public override void Init()
		{
			Init(this);
		}

		public static void Init(ReqVerifyCashItemInfo self)
		{
			self.m_byStoreType = (byte)0;
			self.m_szProductID = string.Empty;
			self.m_szTransactionID = string.Empty;
			self.m_szToken = string.Empty;
		}


		/**
		* @return this protocol's factory.
		* @see ReaL::Protocol::factory
		*/
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		/// <summary>
		/// All three strings share the references held by arg. Later reassignment of arg's fields
		/// does not affect this instance.
		/// </summary>
		public void CopyFrom(ReqVerifyCashItemInfo arg)
		{
			this.m_byStoreType = arg.m_byStoreType;
			this.m_szProductID = arg.m_szProductID;
			this.m_szTransactionID = arg.m_szTransactionID;
			this.m_szToken = arg.m_szToken;
		}
		public bool Compare(ReqVerifyCashItemInfo arg)
		{
			bool bResult = true;
			bResult &= this.m_byStoreType == arg.m_byStoreType;
			bResult &= this.m_szProductID == arg.m_szProductID;
			bResult &= this.m_szTransactionID == arg.m_szTransactionID;
			bResult &= this.m_szToken == arg.m_szToken;
			return bResult;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			ReqVerifyCashItemInfo self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Wire order: store type, product ID, transaction ID, token. The three strings are of one
		/// type, so reordering any of them in Write or Read swaps their values without any error.
		/// </summary>
		public static void Write(ReaL.Packet packet, ReqVerifyCashItemInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_byStoreType);
			ReaL.Protocol.Write(packet, arg.m_szProductID);
			ReaL.Protocol.Write(packet, arg.m_szTransactionID);
			ReaL.Protocol.Write(packet, arg.m_szToken);
		}
		public static void Read(ReaL.Packet packet, ref ReqVerifyCashItemInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_byStoreType);
			ReaL.Protocol.Read(packet, ref arg.m_szProductID);
			ReaL.Protocol.Read(packet, ref arg.m_szTransactionID);
			ReaL.Protocol.Read(packet, ref arg.m_szToken);
		}

		/**
		* This class is used by ProtocolBroker to manage Protocol.
		* No other programmers use claims to.
		*/
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;

			// POD type new constructor
			public Factory()
			{}

			public static Factory selfInstance = null;
			/**
			 * Register this on ProtocolBroker.
			 */
			public new static void Init()
			{
				// ID 74 is the last of this file's consecutive IDs in the "WD_Struct" group.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 74, new Factory());
			}
			public new static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.ReqVerifyCashItemInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new ReqVerifyCashItemInfo();
			}
		}

	} // class ReqVerifyCashItemInfo
}
