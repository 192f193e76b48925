/*
 * Defines the rows of two spreadsheet-backed data tables, loaded from Excel, stored in memory and
 * written to or read from a binary file. Each table class nests a Values record that derives from
 * ReaL.Protocol, plus a Factory that registers it with ProtocolBroker under a module name and a
 * small id. On the build side, ExcelLoad turns sheet rows into Values and fills the static list
 * and map, and WriteFile writes each record as one packet. On the read side, the Loader runs Init
 * to clear the containers and register the factory, then ReadStream rebuilds records from the
 * packets. The tables under WD_GuildRanking have no loader here; the Loader serves only
 * WD_GuildRankingReward.GuildRankingReward.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL
{
    namespace WD_GuildRanking
    {
		/// <summary>
		/// One table: the nested Values is the row type, and the static list and map hold the
		/// loaded rows. ExcelLoad fills them and WriteFile writes them out.
		/// </summary>
		public class GuildRankingInfo
		{
            /// <summary>
            /// The Write and Read pair below fixes the binary layout of a row. Both must list the
            /// fields in the same order and with the same types, or reading a file written by the
            /// other side goes wrong.
            /// </summary>
            [System.Serializable]
            public class Values : ReaL.Protocol
            {
                /// <summary>
                /// Primary key of the row. It is the key in map and in the duplicate check in
                /// ExcelLoad, and it comes from sheet column index 0. Convert.ToInt16 throws for
                /// text outside -32768..32767.
                /// </summary>
                public short GuildRankingAutoIndex;		// 길드 번호
                /// <summary>
                /// Read from sheet column index 2. ExcelLoad never reads column index 1 of any row.
                /// </summary>
                public short GuildRangkingReward;		// 보상 번호
                public short GuildRangkingClass;		// 계급
                public int GuildRangkingClassName_Index;		// 계급 이름
                public int GuildRangkingStepName_Index;		// 레벨구분
                /// <summary>
                /// The three string fields come from sheet columns 6, 7 and 8 and are written as
                /// strings after the five numeric fields.
                /// </summary>
                public string AtlasName;		// 등급 아틀라스 파일 명
                public string SpriteName;		// 등급 스프라이트 아이콘 명
                public string SpriteName2;		// 등급 스프라이트 마크 명

                // Construct & Destruct
                public Values()
                {
                    // The strings start as empty rather than null, so a new record can be compared
                    // or written before any field is set.
                    AtlasName = string.Empty;
                    SpriteName = string.Empty;
                    SpriteName2 = string.Empty;
                }

                // Init Instance
                public override ReaL.Protocol Create()
                {
                    // Lets the protocol base build a fresh, empty instance of this exact row type;
                    // the Factory's Create does the same.
                    return new TBL.WD_GuildRanking.GuildRankingInfo.Values();
                }
                // Protocol repository_id
                public override string repository_id()
                {
                    // The identifier a reader uses to tell which row type a decoded protocol is.
                    // It must match the string in Factory.repository_id.
                    return "TBL.WD_GuildRanking.GuildRankingInfo";
                }
                // Init
                public override void Init()
                {
                    Init(this);
                }
                /// <summary>
                /// Resets an existing record to the same defaults the constructor gives: zero
                /// numbers and empty strings.
                /// </summary>
                public static void Init(GuildRankingInfo.Values self)
                {
						     self.GuildRankingAutoIndex = 0;
						     self.GuildRangkingReward = 0;
						     self.GuildRangkingClass = 0;
						     self.GuildRangkingClassName_Index = 0;
						     self.GuildRangkingStepName_Index = 0;
						     self.AtlasName = string.Empty;
						     self.SpriteName = string.Empty;
						     self.SpriteName2 = string.Empty;
				}
				/// <summary>
				/// Returns whatever Factory.Init stored. Before Factory.Init has run this is null,
				/// because selfInstance starts as null.
				/// </summary>
				public override ReaL.ProtocolFactory factoryObject()
                {
                    return TBL.WD_GuildRanking.GuildRankingInfo.Values.Factory.Instance();
                }

                // operator =
                public void CopyFrom(GuildRankingInfo.Values arg)
                {
						     // Field-by-field copy. The strings are shared references, which is
						     // harmless because .NET strings are immutable.
						     this.GuildRankingAutoIndex = arg.GuildRankingAutoIndex;
						     this.GuildRangkingReward = arg.GuildRangkingReward;
						     this.GuildRangkingClass = arg.GuildRangkingClass;
						     this.GuildRangkingClassName_Index = arg.GuildRangkingClassName_Index;
						     this.GuildRangkingStepName_Index = arg.GuildRangkingStepName_Index;
						     this.AtlasName = arg.AtlasName;
						     this.SpriteName = arg.SpriteName;
						     this.SpriteName2 = arg.SpriteName2;
                }

                // operator ==
                public bool Compare(GuildRankingInfo.Values arg)
                {
                    bool bTempResult;

                    // Starts at true and ANDs in every field test, so the result is true only when
                    // all eight fields are equal. The string == compares content, not references.
                    bTempResult = true;

						     bTempResult &= this.GuildRankingAutoIndex == arg.GuildRankingAutoIndex;
						     bTempResult &= this.GuildRangkingReward == arg.GuildRangkingReward;
						     bTempResult &= this.GuildRangkingClass == arg.GuildRangkingClass;
						     bTempResult &= this.GuildRangkingClassName_Index == arg.GuildRangkingClassName_Index;
						     bTempResult &= this.GuildRangkingStepName_Index == arg.GuildRangkingStepName_Index;
						     bTempResult &= this.AtlasName == arg.AtlasName;
						     bTempResult &= this.SpriteName == arg.SpriteName;
						     bTempResult &= this.SpriteName2 == arg.SpriteName2;

                    return bTempResult;
                }
                /// <summary>
                /// The base Protocol.Write for the object goes first, then this class's field list.
                /// ReadPacket reads only the fields, so whatever the base write adds is not read
                /// back here.
                /// </summary>
                public override void WritePacket(ReaL.Packet packet)
                {
                    ReaL.Protocol.Write(packet, this);
                    Write(packet, this);
                }
                public override void ReadPacket(ReaL.Packet packet)
                {
                    // C# cannot pass this by ref inside a class, so the local copy of the
                    // reference stands in. Read never reassigns arg, so the fields land on this
                    // object.
                    GuildRankingInfo.Values _v_Temp = this;
                    Read(packet, ref _v_Temp);
                }

                // Proto
                public static void Write(Packet packet, GuildRankingInfo.Values arg)
                {
						    // Field order here is the wire order: three shorts, two ints, three
						    // strings. Read must follow it exactly.
						    ReaL.Protocol.Write(packet, arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingReward);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingClass);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingClassName_Index);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingStepName_Index);
						    ReaL.Protocol.Write(packet, arg.AtlasName);
						    ReaL.Protocol.Write(packet, arg.SpriteName);
						    ReaL.Protocol.Write(packet, arg.SpriteName2);
                }

                /// <summary>
                /// Fills an existing record in place and in the same order as Write. It creates
                /// nothing, so arg must not be null.
                /// </summary>
                public static void Read(Packet packet, ref GuildRankingInfo.Values arg)
                {
						    ReaL.Protocol.Read(packet, ref arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingReward);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingClass);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingClassName_Index);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingStepName_Index);
						    ReaL.Protocol.Read(packet, ref arg.AtlasName);
						    ReaL.Protocol.Read(packet, ref arg.SpriteName);
						    ReaL.Protocol.Read(packet, ref arg.SpriteName2);
                }

                // Factory
                public class Factory : ReaL.ProtocolFactory
                {
                    /// <summary>
                    /// Produces row instances for ProtocolBroker once registered; it holds no state
                    /// of its own.
                    /// </summary>
                    public Factory()
                    { }

                    // self Factory
                    public static Factory selfInstance = null;
                    /// <summary>
                    /// Idempotent. After the first successful call, later calls return at once, so
                    /// the factory is registered with the broker only once per process.
                    /// </summary>
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;

                        // Registers under module "WD_GuildRanking" with id 0. GuildRankingRank and
                        // GuildRankingReward use ids 1 and 2 in the same module, so each id must
                        // stay unique within the module.
                        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildRanking", 0, new TBL.WD_GuildRanking.GuildRankingInfo.Values.Factory());
                    }
                    /// <summary>
                    /// Returns null until Init has run.
                    /// </summary>
                    public static Factory Instance()
                    {
                        return selfInstance;
                    }

                    // Protocol implementation
                    public override string repository_id()
                    {
                        return "TBL.WD_GuildRanking.GuildRankingInfo";
                    }
                    /// <summary>
                    /// Returns a record with default field values, for the broker to fill from a
                    /// packet.
                    /// </summary>
                    public override ReaL.Protocol Create()
                    {
                        return new TBL.WD_GuildRanking.GuildRankingInfo.Values();
                    }
                }
            }
			/// <summary>
			/// All rows in sheet order, after comment rows are skipped. WriteFile writes them in
			/// this order.
			/// </summary>
			public static List<GuildRankingInfo.Values> list = new List<GuildRankingInfo.Values>();
			/// <summary>
			/// Lookup by GuildRankingAutoIndex. It is not cleared by ExcelLoad.
			/// </summary>
			public static Dictionary<short, Values> map = new Dictionary<short, Values>();
			public static void Add(Values item)
			{
				list.Add(item);
				// The indexer assignment replaces an entry that has the same key instead of
				// throwing. Only ExcelLoad's own check rejects duplicate keys.
				map[item.GuildRankingAutoIndex] = item;
			}
			
			/// <summary>
			/// Reads the sheet named GuildRankingInfo for the given language into list and map.
			/// Every failure, including a duplicate key, is rethrown as one exception that names
			/// the row and a column letter.
			/// </summary>
			public static void ExcelLoad(string path, string language, string languageType)
			{
				int row = 0;
				int col = 0;
				ExcelImporter importer = new ExcelImporter();

				try
				{
					importer.Open(path);
					// Returns a 2D array of cell text indexed as [row, column].
					string[,] sheet = importer.GetSheet("GuildRankingInfo", language);
					// Only list is emptied, so a reload replaces the row list, while map keeps
					// keys from earlier loads until Add overwrites them.
					list.Clear();
					// Rows 0 to 3 are header rows and are skipped, so data starts on the fifth
					// sheet row. The loop also ends at the sheet's last row if no end marker is
					// found.
					for (row = 4; row < sheet.GetLength(0); row++)
					{
						Values item = new Values();
						// Stops at an end marker matched in any letter case ("eof" counts), or at
						// the first empty key cell. Rows after that are never read. Because this
						// runs first, the '#' test below always sees at least one character.
						if (sheet[row, 0].ToUpper() == "EOF" || sheet[row,0].Length == 0)
							break;
						// A key cell starting with '#' marks a comment row, which is skipped
						// without being converted.
						if (sheet[row, 0][0] == '#')
							continue;
						// Each conversion throws on text that is not a number or out of range, for
						// example "70000" for a short. The catch below reports it.
						item.GuildRankingAutoIndex = System.Convert.ToInt16(sheet[row, 0]);col++;						// 길드 번호
						item.GuildRangkingReward = System.Convert.ToInt16(sheet[row, 2]);col++;						// 보상 번호
						item.GuildRangkingClass = System.Convert.ToInt16(sheet[row, 3]);col++;						// 계급
						item.GuildRangkingClassName_Index = System.Convert.ToInt32(sheet[row, 4]);col++;						// 계급 이름
						item.GuildRangkingStepName_Index = System.Convert.ToInt32(sheet[row, 5]);col++;						// 레벨구분
						// Convert.ToString returns the cell text unchanged.
						item.AtlasName = System.Convert.ToString(sheet[row, 6]);col++;						// 등급 아틀라스 파일 명
						item.SpriteName = System.Convert.ToString(sheet[row, 7]);col++;						// 등급 스프라이트 아이콘 명
						item.SpriteName2 = System.Convert.ToString(sheet[row, 8]);col++;						// 등급 스프라이트 마크 명

                        // Check duplicate primary key
                        foreach (GuildRankingInfo.Values target in list)
                        {
						    // Unique key check
						    if (target.GuildRankingAutoIndex == item.GuildRankingAutoIndex)
			                    throw new System.Exception("GuildRankingInfo.GuildRankingAutoIndex:" + target.GuildRankingAutoIndex.ToString() + ") Duplicated!!");
			            }
						// Reached only after the row passed the duplicate scan. That scan compares
						// each new row with every row already added in this call, so 100 rows take
						// about 4950 comparisons.
						Add(item);
					}
				}
				catch (System.Exception e)
				{
					// row + 1 turns the zero-based index into the one-based sheet row, so index 4
					// is reported as row 5. col + 65 maps a count to a letter: 0 gives 'A' and 3
					// gives 'D'. The inner exception text is appended after a newline.
					throw new System.Exception(" convert failure : excel(WD_GuildRanking).sheet(GuildRankingInfo) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString() + "\n" + e.ToString());
				}
				importer.Dispose();
			}
			
			public static void ReadString(Dictionary<string, string> map)
			{
			}

			/// <summary>
			/// Writes each row in list order as one packet, back to back, with no count or header
			/// in between.
			/// </summary>
			public static void WriteFile(System.IO.Stream stream)
			{
				// A single packet object is reused; clear() at the top of each pass keeps one
				// record's bytes from carrying into the next.
				ReaL.Packet packet = new ReaL.Packet();
				foreach (Values item in list)
				{
					packet.clear();
					item.WritePacket(packet);
					// The packet is marked valid before its buffer is copied out.
					packet.setValidPacket(true);
					// Copies exactly getPacketSize() bytes from the start of the buffer. This is
					// the unit that PacketBuffer.readPacket splits out again when the file is
					// read.
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}
		/// <summary>
		/// A table of ranking bands, one row per band, with percentile and rank bounds. It loads
		/// and writes the same way as GuildRankingInfo.
		/// </summary>
		public class GuildRankingRank
		{
            [System.Serializable]
            public class Values : ReaL.Protocol
            {
                /// <summary>
                /// Key in map and in the duplicate check, read from sheet column index 0.
                /// </summary>
                public short GuildRankingAutoIndex;		// 구간 번호
                public short GuildRangkingReward;		// 보상번호
                public short GuildRangkingClass;		// 계급
                /// <summary>
                /// The four bounds are ints, read from columns 4 to 7. Nothing here checks that a
                /// lower bound is not above its upper one.
                /// </summary>
                public int LowerPercentage;		// 하한 백분위 순위
                public int UpperPercentage;		// 상한 백분위 순위
                public int LowerRank;		// 하한 실제 순위
                public int UpperRank;		// 상한 실제 순위

                // Construct & Destruct
                public Values()
                {
                }

                // Init Instance
                public override ReaL.Protocol Create()
                {
                    return new TBL.WD_GuildRanking.GuildRankingRank.Values();
                }
                // Protocol repository_id
                public override string repository_id()
                {
                    return "TBL.WD_GuildRanking.GuildRankingRank";
                }
                // Init
                public override void Init()
                {
                    Init(this);
                }
                /// <summary>
                /// Resets all seven numeric fields to zero, which equals a new instance.
                /// </summary>
                public static void Init(GuildRankingRank.Values self)
                {
						     self.GuildRankingAutoIndex = 0;
						     self.GuildRangkingReward = 0;
						     self.GuildRangkingClass = 0;
						     self.LowerPercentage = 0;
						     self.UpperPercentage = 0;
						     self.LowerRank = 0;
						     self.UpperRank = 0;
				}
				/// <summary>
				/// Null until Factory.Init has registered the factory.
				/// </summary>
				public override ReaL.ProtocolFactory factoryObject()
                {
                    return TBL.WD_GuildRanking.GuildRankingRank.Values.Factory.Instance();
                }

                // operator =
                public void CopyFrom(GuildRankingRank.Values arg)
                {
						     // Plain value copy; every field is numeric.
						     this.GuildRankingAutoIndex = arg.GuildRankingAutoIndex;
						     this.GuildRangkingReward = arg.GuildRangkingReward;
						     this.GuildRangkingClass = arg.GuildRangkingClass;
						     this.LowerPercentage = arg.LowerPercentage;
						     this.UpperPercentage = arg.UpperPercentage;
						     this.LowerRank = arg.LowerRank;
						     this.UpperRank = arg.UpperRank;
                }

                // operator ==
                public bool Compare(GuildRankingRank.Values arg)
                {
                    bool bTempResult;

                    bTempResult = true;

						     // True only when all seven fields match.
						     bTempResult &= this.GuildRankingAutoIndex == arg.GuildRankingAutoIndex;
						     bTempResult &= this.GuildRangkingReward == arg.GuildRangkingReward;
						     bTempResult &= this.GuildRangkingClass == arg.GuildRangkingClass;
						     bTempResult &= this.LowerPercentage == arg.LowerPercentage;
						     bTempResult &= this.UpperPercentage == arg.UpperPercentage;
						     bTempResult &= this.LowerRank == arg.LowerRank;
						     bTempResult &= this.UpperRank == arg.UpperRank;

                    return bTempResult;
                }
                /// <summary>
                /// The same base-then-fields order as the other tables; ReadPacket reads back only
                /// the fields.
                /// </summary>
                public override void WritePacket(ReaL.Packet packet)
                {
                    ReaL.Protocol.Write(packet, this);
                    Write(packet, this);
                }
                /// <summary>
                /// The local reference exists because this cannot be passed by ref.
                /// </summary>
                public override void ReadPacket(ReaL.Packet packet)
                {
                    GuildRankingRank.Values _v_Temp = this;
                    Read(packet, ref _v_Temp);
                }

                // Proto
                public static void Write(Packet packet, GuildRankingRank.Values arg)
                {
						    // Wire order is three shorts followed by four ints.
						    ReaL.Protocol.Write(packet, arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingReward);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingClass);
						    ReaL.Protocol.Write(packet, arg.LowerPercentage);
						    ReaL.Protocol.Write(packet, arg.UpperPercentage);
						    ReaL.Protocol.Write(packet, arg.LowerRank);
						    ReaL.Protocol.Write(packet, arg.UpperRank);
                }

                /// <summary>
                /// Must follow the exact order of Write.
                /// </summary>
                public static void Read(Packet packet, ref GuildRankingRank.Values arg)
                {
						    ReaL.Protocol.Read(packet, ref arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingReward);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingClass);
						    ReaL.Protocol.Read(packet, ref arg.LowerPercentage);
						    ReaL.Protocol.Read(packet, ref arg.UpperPercentage);
						    ReaL.Protocol.Read(packet, ref arg.LowerRank);
						    ReaL.Protocol.Read(packet, ref arg.UpperRank);
                }

                // Factory
                public class Factory : ReaL.ProtocolFactory
                {
                    public Factory()
                    { }

                    // self Factory
                    public static Factory selfInstance = null;
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;

                        // Module "WD_GuildRanking", id 1.
                        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildRanking", 1, new TBL.WD_GuildRanking.GuildRankingRank.Values.Factory());
                    }
                    public static Factory Instance()
                    {
                        return selfInstance;
                    }

                    // Protocol implementation
                    public override string repository_id()
                    {
                        return "TBL.WD_GuildRanking.GuildRankingRank";
                    }
                    public override ReaL.Protocol Create()
                    {
                        return new TBL.WD_GuildRanking.GuildRankingRank.Values();
                    }
                }
            }
			/// <summary>
			/// Rows in sheet order, written out by WriteFile.
			/// </summary>
			public static List<GuildRankingRank.Values> list = new List<GuildRankingRank.Values>();
			/// <summary>
			/// Keyed by GuildRankingAutoIndex. A repeated key passed to Add replaces the earlier
			/// entry.
			/// </summary>
			public static Dictionary<short, Values> map = new Dictionary<short, Values>();
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.GuildRankingAutoIndex] = item;
			}
			
			/// <summary>
			/// Loads the GuildRankingRank sheet and follows the same rules as
			/// GuildRankingInfo.ExcelLoad.
			/// </summary>
			public static void ExcelLoad(string path, string language, string languageType)
			{
				int row = 0;
				int col = 0;
				ExcelImporter importer = new ExcelImporter();

				try
				{
					importer.Open(path);
					// The sheet name must match exactly what the importer looks up.
					string[,] sheet = importer.GetSheet("GuildRankingRank", language);
					list.Clear();
					// Data starts at index 4. An "EOF" key cell or an empty key cell ends the
					// table, and '#' marks a skipped row.
					for (row = 4; row < sheet.GetLength(0); row++)
					{
						Values item = new Values();
						if (sheet[row, 0].ToUpper() == "EOF" || sheet[row,0].Length == 0)
							break;
						if (sheet[row, 0][0] == '#')
							continue;
						// Column index 1 is skipped; the bounds come from columns 4 to 7.
						item.GuildRankingAutoIndex = System.Convert.ToInt16(sheet[row, 0]);col++;						// 구간 번호
						item.GuildRangkingReward = System.Convert.ToInt16(sheet[row, 2]);col++;						// 보상번호
						item.GuildRangkingClass = System.Convert.ToInt16(sheet[row, 3]);col++;						// 계급
						// ToInt32 accepts values up to 2147483647, so the band bounds are not
						// limited the way the short key is.
						item.LowerPercentage = System.Convert.ToInt32(sheet[row, 4]);col++;						// 하한 백분위 순위
						item.UpperPercentage = System.Convert.ToInt32(sheet[row, 5]);col++;						// 상한 백분위 순위
						item.LowerRank = System.Convert.ToInt32(sheet[row, 6]);col++;						// 하한 실제 순위
						item.UpperRank = System.Convert.ToInt32(sheet[row, 7]);col++;						// 상한 실제 순위

                        // Check duplicate primary key
                        foreach (GuildRankingRank.Values target in list)
                        {
						    // Unique key check
						    if (target.GuildRankingAutoIndex == item.GuildRankingAutoIndex)
			                    throw new System.Exception("GuildRankingRank.GuildRankingAutoIndex:" + target.GuildRankingAutoIndex.ToString() + ") Duplicated!!");
			            }
						// Added only after no earlier row in this call had the same key.
						Add(item);
					}
				}
				catch (System.Exception e)
				{
					// row + 1 gives the one-based sheet row, and col + 65 gives a letter from 'A'
					// upward.
					throw new System.Exception(" convert failure : excel(WD_GuildRanking).sheet(GuildRankingRank) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString() + "\n" + e.ToString());
				}
				importer.Dispose();
			}
			
			public static void ReadString(Dictionary<string, string> map)
			{
			}

			/// <summary>
			/// One packet per row, in list order.
			/// </summary>
			public static void WriteFile(System.IO.Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach (Values item in list)
				{
					packet.clear();
					item.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}
		/// <summary>
		/// A reward table under the WD_GuildRanking module. It is separate from the
		/// GuildRankingReward class in the WD_GuildRankingReward namespace below, which has
		/// different fields and its own factory registration.
		/// </summary>
		public class GuildRankingReward
		{
            [System.Serializable]
            public class Values : ReaL.Protocol
            {
                /// <summary>
                /// Key in map and in the duplicate check, read from column index 0.
                /// </summary>
                public short GuildRankingAutoIndex;		// 보상 번호
                public short GuildRangkingReward;		// 보상
                public short GuildRangkingClass;		// 계급
                /// <summary>
                /// The three mail fields are ints, read from columns 4, 5 and 6.
                /// </summary>
                public int MailBoxIndex;		// 메일 번호
                public int MailBoxIndex1;		// 메일 번호
                public int SeasonMailBoxIndex;		// 시즌 종료시 메일 번호

                // Construct & Destruct
                public Values()
                {
                }

                // Init Instance
                public override ReaL.Protocol Create()
                {
                    return new TBL.WD_GuildRanking.GuildRankingReward.Values();
                }
                // Protocol repository_id
                public override string repository_id()
                {
                    return "TBL.WD_GuildRanking.GuildRankingReward";
                }
                // Init
                public override void Init()
                {
                    Init(this);
                }
                /// <summary>
                /// Resets the six numeric fields to zero.
                /// </summary>
                public static void Init(GuildRankingReward.Values self)
                {
						     self.GuildRankingAutoIndex = 0;
						     self.GuildRangkingReward = 0;
						     self.GuildRangkingClass = 0;
						     self.MailBoxIndex = 0;
						     self.MailBoxIndex1 = 0;
						     self.SeasonMailBoxIndex = 0;
				}
				/// <summary>
				/// Null until Factory.Init has run.
				/// </summary>
				public override ReaL.ProtocolFactory factoryObject()
                {
                    return TBL.WD_GuildRanking.GuildRankingReward.Values.Factory.Instance();
                }

                // operator =
                public void CopyFrom(GuildRankingReward.Values arg)
                {
						     this.GuildRankingAutoIndex = arg.GuildRankingAutoIndex;
						     this.GuildRangkingReward = arg.GuildRangkingReward;
						     this.GuildRangkingClass = arg.GuildRangkingClass;
						     this.MailBoxIndex = arg.MailBoxIndex;
						     this.MailBoxIndex1 = arg.MailBoxIndex1;
						     this.SeasonMailBoxIndex = arg.SeasonMailBoxIndex;
                }

                // operator ==
                public bool Compare(GuildRankingReward.Values arg)
                {
                    bool bTempResult;

                    bTempResult = true;

						     // True only when all six fields are equal.
						     bTempResult &= this.GuildRankingAutoIndex == arg.GuildRankingAutoIndex;
						     bTempResult &= this.GuildRangkingReward == arg.GuildRangkingReward;
						     bTempResult &= this.GuildRangkingClass == arg.GuildRangkingClass;
						     bTempResult &= this.MailBoxIndex == arg.MailBoxIndex;
						     bTempResult &= this.MailBoxIndex1 == arg.MailBoxIndex1;
						     bTempResult &= this.SeasonMailBoxIndex == arg.SeasonMailBoxIndex;

                    return bTempResult;
                }
                /// <summary>
                /// Writes the base part first and then the fields, the same layout as the other
                /// tables.
                /// </summary>
                public override void WritePacket(ReaL.Packet packet)
                {
                    ReaL.Protocol.Write(packet, this);
                    Write(packet, this);
                }
                public override void ReadPacket(ReaL.Packet packet)
                {
                    GuildRankingReward.Values _v_Temp = this;
                    Read(packet, ref _v_Temp);
                }

                // Proto
                public static void Write(Packet packet, GuildRankingReward.Values arg)
                {
						    // Wire order is three shorts followed by three ints.
						    ReaL.Protocol.Write(packet, arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingReward);
						    ReaL.Protocol.Write(packet, arg.GuildRangkingClass);
						    ReaL.Protocol.Write(packet, arg.MailBoxIndex);
						    ReaL.Protocol.Write(packet, arg.MailBoxIndex1);
						    ReaL.Protocol.Write(packet, arg.SeasonMailBoxIndex);
                }

                public static void Read(Packet packet, ref GuildRankingReward.Values arg)
                {
						    // Same order as Write.
						    ReaL.Protocol.Read(packet, ref arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingReward);
						    ReaL.Protocol.Read(packet, ref arg.GuildRangkingClass);
						    ReaL.Protocol.Read(packet, ref arg.MailBoxIndex);
						    ReaL.Protocol.Read(packet, ref arg.MailBoxIndex1);
						    ReaL.Protocol.Read(packet, ref arg.SeasonMailBoxIndex);
                }

                // Factory
                public class Factory : ReaL.ProtocolFactory
                {
                    public Factory()
                    { }

                    // self Factory
                    public static Factory selfInstance = null;
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;

                        // Module "WD_GuildRanking", id 2.
                        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildRanking", 2, new TBL.WD_GuildRanking.GuildRankingReward.Values.Factory());
                    }
                    public static Factory Instance()
                    {
                        return selfInstance;
                    }

                    // Protocol implementation
                    public override string repository_id()
                    {
                        return "TBL.WD_GuildRanking.GuildRankingReward";
                    }
                    public override ReaL.Protocol Create()
                    {
                        return new TBL.WD_GuildRanking.GuildRankingReward.Values();
                    }
                }
            }
			/// <summary>
			/// Rows in sheet order.
			/// </summary>
			public static List<GuildRankingReward.Values> list = new List<GuildRankingReward.Values>();
			public static Dictionary<short, Values> map = new Dictionary<short, Values>();
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.GuildRankingAutoIndex] = item;
			}
			
			/// <summary>
			/// Loads the GuildRankingReward sheet of the WD_GuildRanking workbook, using the same
			/// skip, stop and duplicate rules as the other tables.
			/// </summary>
			public static void ExcelLoad(string path, string language, string languageType)
			{
				int row = 0;
				int col = 0;
				ExcelImporter importer = new ExcelImporter();

				try
				{
					importer.Open(path);
					// The Reward class below asks for a sheet of the same name but uses a
					// different column layout.
					string[,] sheet = importer.GetSheet("GuildRankingReward", language);
					list.Clear();
					for (row = 4; row < sheet.GetLength(0); row++)
					{
						Values item = new Values();
						if (sheet[row, 0].ToUpper() == "EOF" || sheet[row,0].Length == 0)
							break;
						if (sheet[row, 0][0] == '#')
							continue;
						// Columns 0, 2 and 3 hold the shorts; 4 to 6 hold the mail ints.
						item.GuildRankingAutoIndex = System.Convert.ToInt16(sheet[row, 0]);col++;						// 보상 번호
						item.GuildRangkingReward = System.Convert.ToInt16(sheet[row, 2]);col++;						// 보상
						item.GuildRangkingClass = System.Convert.ToInt16(sheet[row, 3]);col++;						// 계급
						item.MailBoxIndex = System.Convert.ToInt32(sheet[row, 4]);col++;						// 메일 번호
						item.MailBoxIndex1 = System.Convert.ToInt32(sheet[row, 5]);col++;						// 메일 번호
						// An empty cell here fails ToInt32 with a FormatException, which the catch
						// reports with the row number.
						item.SeasonMailBoxIndex = System.Convert.ToInt32(sheet[row, 6]);col++;						// 시즌 종료시 메일 번호

                        // Check duplicate primary key
                        foreach (GuildRankingReward.Values target in list)
                        {
						    // Unique key check
						    if (target.GuildRankingAutoIndex == item.GuildRankingAutoIndex)
			                    throw new System.Exception("GuildRankingReward.GuildRankingAutoIndex:" + target.GuildRankingAutoIndex.ToString() + ") Duplicated!!");
			            }
						// Added only after the duplicate scan.
						Add(item);
					}
				}
				catch (System.Exception e)
				{
					// The message names workbook WD_GuildRanking, which tells this table apart
					// from the class of the same name below.
					throw new System.Exception(" convert failure : excel(WD_GuildRanking).sheet(GuildRankingReward) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString() + "\n" + e.ToString());
				}
				importer.Dispose();
			}
			
			public static void ReadString(Dictionary<string, string> map)
			{
			}

			/// <summary>
			/// Each row is written as a separate packet.
			/// </summary>
			public static void WriteFile(System.IO.Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach (Values item in list)
				{
					packet.clear();
					item.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}
	}
	namespace WD_GuildRankingReward
	{
		/// <summary>
		/// Drives one table: WD_GuildRankingReward.GuildRankingReward. It loads the table from
		/// Excel, writes it to WD_GuildRankingReward.bytes, and rebuilds it from that file's byte
		/// stream.
		/// </summary>
		public class Loader : ReaL.ILoader
		{
			// Init
			public void Init()
			{
				// Containers are cleared before the factory is registered. Factory.Init is a no-op
				// after its first run, so calling Init again only empties the table.
				InitContainers();

				// 팩토리 초기화
				GuildRankingReward.Values.Factory.Init();
            }
            // Container Init
            public void InitContainers()
            {
                 // Empties both list and map, so no rows from an earlier load are left.
                 GuildRankingReward.list.Clear();
                 GuildRankingReward.map.Clear();
            }
            // Load GuildRankingRewards
            public void ExcelLoad(string path, string language)
			{
				// Passes to the two-argument ExcelLoad of this namespace's table, which reads the
				// GuildRankingReward sheet.
				GuildRankingReward.ExcelLoad(path, language);
			}
			/// <summary>
			/// Parses key=value lines into a dictionary and passes it to the table's ReadString.
			/// </summary>
			public void ReadString(System.IO.Stream stream)
			{
				StreamReader reader = new StreamReader(stream);
				Dictionary<string, string> map = new Dictionary<string, string>();
				string line = string.Empty;
				// Reads until the end of the stream. A line with no '=' is ignored.
				while ((line = reader.ReadLine()) != null)
				{
					// The split only counts parts. The key is the text before the first '=', and
					// the value is taken separately below, so a value may itself contain '='.
					string[] tokens = line.Split(new Char[] { '=' });
					// Example: "Title=A=B\nC" is stored under key "title" with value "A=B", a real
					// newline, then "C". The literal two-character sequence backslash-n becomes a
					// line break.
					if (tokens.Length >= 2 && map.ContainsKey(tokens[0]) == false)
						map[tokens[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
				}
				// Passes the finished map to the table class.
				GuildRankingReward.ReadString(map);
			}

			// CheckReplaceFile
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				// Updates fileName only when its content would change. A byte-identical existing
				// file is left untouched, so its timestamp stays the same.
				if (System.IO.File.Exists(fileName) == true)
				{
					bool bJustCopy = true;
					// Both readers are opened on the raw files, and only their base streams are
					// used for the comparison.
					BinaryReader fileStream1 = new BinaryReader(System.IO.File.OpenRead(fileName));
					BinaryReader fileStream2 = new BinaryReader(System.IO.File.OpenRead(tempFileName));
					// A length difference settles the question at once, and no bytes are read.
					if (fileStream1.BaseStream.Length != fileStream2.BaseStream.Length)
						bJustCopy = false;
					// The lengths are equal when this runs, so reading both files in step until
					// the first one ends covers every byte.
					while (bJustCopy == true && fileStream1.BaseStream.Length > fileStream1.BaseStream.Position)
					{
						// The first differing byte decides that the file must be replaced.
						if (fileStream1.ReadByte() != fileStream2.ReadByte())
						{
							bJustCopy = false;
							break;
						}
					}
					fileStream1.BaseStream.Close();
					fileStream2.BaseStream.Close();
					// The files are closed before copying, so the destination is no longer open
					// when File.Copy overwrites it.
					if (bJustCopy == false)
					{
						System.IO.File.Copy(tempFileName, fileName, true);
					}
				}
				else
				{
					// There is no existing file to compare, so the temp file is copied in.
					System.IO.File.Copy(tempFileName, fileName, true);
				}
			}

			// Packet Pickling
			public void WriteFile(string path)
            {
                // Writes to a fresh temp file first, so the real output changes only through
                // CheckReplaceFile.
                string filename = System.IO.Path.GetTempFileName();
                System.IO.Stream tempFS = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                // Writes every row of the table as packets into the temp file.
                GuildRankingReward.WriteFile(tempFS);
                tempFS.Close();
				// GetDirectoryName(path + "/") yields path itself without a trailing separator.
				// For example, "out/data" becomes "out/data/WD_GuildRankingReward.bytes", so path
				// is always treated as a folder.
				CheckReplaceFile(filename, System.IO.Path.GetDirectoryName(path + @"/") + @"/WD_GuildRankingReward.bytes");
            }

			// loader file name
			public string GetFileName()
			{
				// Matches the base name of the .bytes file written by WriteFile.
				return "WD_GuildRankingReward";
			}

			// Packet Unpickling
			public void ReadStream(System.IO.Stream stream)
			{
				// Clears the table and registers the factory before any packet is decoded.
				Init();
				// The stream is read in 1024-byte chunks. PacketBuffer keeps any partial packet
				// from one chunk until the rest arrives in the next.
				byte[] buffer = new byte[1024];
				int nReadSize = 1;
				Packet packet = new Packet();
				PacketBuffer packetBuffer = new PacketBuffer();
				packetBuffer.Init();

				// nReadSize starts at 1 so the loop runs at least once. It ends after the pass in
				// which Read returns 0.
				while (nReadSize > 0)
				{
					try
					{
						// Returns 0 at the end of the stream, and adding 0 bytes leaves the buffer
						// as it was.
						nReadSize = stream.Read(buffer, 0, buffer.GetLength(0));
						packetBuffer.addBuffer(buffer, nReadSize);
						// Drains every complete packet now buffered before the next chunk is read.
						while (packetBuffer.readPacket(ref packet))
						{
							// Builds a record from the packet through the registered factories.
							Protocol op = ProtocolBroker.createProtocol(packet);
                            // break leaves only the inner drain loop; the outer loop keeps reading
                            // the stream.
                            if (op == null)
                                break;
							// Records are sorted by repository_id. Any id other than this table's
							// is dropped.
							switch (op.repository_id())
							{
							    // The string matches Values.repository_id of this table, so the
							    // cast holds. Add does no duplicate check, so a repeated key keeps
							    // both rows in list while map holds the later one.
							    case "TBL.WD_GuildRankingReward.GuildRankingReward": GuildRankingReward.Add((GuildRankingReward.Values)op); break;
							}
						}
					}
					catch (System.Exception e)
					{
						// The error is printed and then thrown again, so one bad chunk stops the
						// whole load.
						System.Console.WriteLine(e.ToString());
						throw e;
					}
				}
				// Closed here only after the loop ends normally.
				stream.Close();
			}
		}

		/// <summary>
		/// The table this file's Loader serves: ranking ranges, each mapped to a mail id.
		/// </summary>
		public class GuildRankingReward
		{
            [System.Serializable]
            public class Values : ReaL.Protocol
            {
                /// <summary>
                /// Key in map and in the duplicate check in ExcelLoad, read from column index 0.
                /// </summary>
                public short GuildRankingAutoIndex;		// 보상 인덱스
                /// <summary>
                /// Both bounds are shorts from columns 2 and 3, so ToInt16 rejects values above
                /// 32767.
                /// </summary>
                public short LowerRanking;		// 하한 순위
                public short UpperRanking;		// 상한 순위
                /// <summary>
                /// Int read from column 4.
                /// </summary>
                public int MailBoxIndex;		// 메일 번호

                // Construct & Destruct
                public Values()
                {
                }

                // Init Instance
                public override ReaL.Protocol Create()
                {
                    return new TBL.WD_GuildRankingReward.GuildRankingReward.Values();
                }
                // Protocol repository_id
                public override string repository_id()
                {
                    return "TBL.WD_GuildRankingReward.GuildRankingReward";
                }
                // Init
                public override void Init()
                {
                    Init(this);
                }
                /// <summary>
                /// Resets all four fields to zero.
                /// </summary>
                public static void Init(GuildRankingReward.Values self)
                {
						     self.GuildRankingAutoIndex = 0;
						     self.LowerRanking = 0;
						     self.UpperRanking = 0;
						     self.MailBoxIndex = 0;
				}
				public override ReaL.ProtocolFactory factoryObject()
                {
                    // Null until the Loader's Init has called Factory.Init.
                    return TBL.WD_GuildRankingReward.GuildRankingReward.Values.Factory.Instance();
                }

                // operator =
                public void CopyFrom(GuildRankingReward.Values arg)
                {
						     // Value copy of four numeric fields.
						     this.GuildRankingAutoIndex = arg.GuildRankingAutoIndex;
						     this.LowerRanking = arg.LowerRanking;
						     this.UpperRanking = arg.UpperRanking;
						     this.MailBoxIndex = arg.MailBoxIndex;
                }

                // operator ==
                public bool Compare(GuildRankingReward.Values arg)
                {
                    bool bTempResult;

                    bTempResult = true;

						     // True only when all four fields match.
						     bTempResult &= this.GuildRankingAutoIndex == arg.GuildRankingAutoIndex;
						     bTempResult &= this.LowerRanking == arg.LowerRanking;
						     bTempResult &= this.UpperRanking == arg.UpperRanking;
						     bTempResult &= this.MailBoxIndex == arg.MailBoxIndex;

                    return bTempResult;
                }
                public override void WritePacket(ReaL.Packet packet)
                {
                    // Writes the base part first and then the four fields; ReadPacket reads back
                    // only the fields.
                    ReaL.Protocol.Write(packet, this);
                    Write(packet, this);
                }
                public override void ReadPacket(ReaL.Packet packet)
                {
                    // The local reference lets Read fill this object through ref.
                    GuildRankingReward.Values _v_Temp = this;
                    Read(packet, ref _v_Temp);
                }

                // Proto
                public static void Write(Packet packet, GuildRankingReward.Values arg)
                {
						    // Wire order is three shorts followed by one int.
						    ReaL.Protocol.Write(packet, arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Write(packet, arg.LowerRanking);
						    ReaL.Protocol.Write(packet, arg.UpperRanking);
						    ReaL.Protocol.Write(packet, arg.MailBoxIndex);
                }

                public static void Read(Packet packet, ref GuildRankingReward.Values arg)
                {
						    // Must match the order of Write exactly.
						    ReaL.Protocol.Read(packet, ref arg.GuildRankingAutoIndex);
						    ReaL.Protocol.Read(packet, ref arg.LowerRanking);
						    ReaL.Protocol.Read(packet, ref arg.UpperRanking);
						    ReaL.Protocol.Read(packet, ref arg.MailBoxIndex);
                }

                // Factory
                public class Factory : ReaL.ProtocolFactory
                {
                    public Factory()
                    { }

                    // self Factory
                    public static Factory selfInstance = null;
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;

                        // Registered as module "WD_GuildRankingReward", id 0. This is a different
                        // module from the WD_GuildRanking table that has the same class name.
                        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildRankingReward", 0, new TBL.WD_GuildRankingReward.GuildRankingReward.Values.Factory());
                    }
                    public static Factory Instance()
                    {
                        return selfInstance;
                    }

                    // Protocol implementation
                    public override string repository_id()
                    {
                        return "TBL.WD_GuildRankingReward.GuildRankingReward";
                    }
                    public override ReaL.Protocol Create()
                    {
                        return new TBL.WD_GuildRankingReward.GuildRankingReward.Values();
                    }
                }
            }
			/// <summary>
			/// Rows in sheet order, or in packet order when read back by the Loader.
			/// </summary>
			public static List<GuildRankingReward.Values> list = new List<GuildRankingReward.Values>();
			public static Dictionary<short, Values> map = new Dictionary<short, Values>();
			/// <summary>
			/// Used by both ExcelLoad and Loader.ReadStream. The map indexer keeps the last row for
			/// any repeated key.
			/// </summary>
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.GuildRankingAutoIndex] = item;
			}
			
			/// <summary>
			/// Loads the GuildRankingReward sheet for the given language. It skips the first four
			/// rows, stops at an "EOF" or empty key cell, skips '#' rows and rejects duplicate
			/// keys.
			/// </summary>
			public static void ExcelLoad(string path, string language)
			{
				int row = 0;
				int col = 0;
				ExcelImporter importer = new ExcelImporter();

				try
				{
					importer.Open(path);
					// Same sheet name as the WD_GuildRanking reward table, but with four columns
					// of data.
					string[,] sheet = importer.GetSheet("GuildRankingReward", language);
					list.Clear();
					for (row = 4; row < sheet.GetLength(0); row++)
					{
						Values item = new Values();
						if (sheet[row, 0].ToUpper() == "EOF" || sheet[row,0].Length == 0)
							break;
						if (sheet[row, 0][0] == '#')
							continue;
						// Column index 1 is never read; the fields come from columns 0, 2, 3 and
						// 4.
						item.GuildRankingAutoIndex = System.Convert.ToInt16(sheet[row, 0]);col++;						// 보상 인덱스
						// A bound such as "40000" throws an OverflowException, which is reported
						// through the catch.
						item.LowerRanking = System.Convert.ToInt16(sheet[row, 2]);col++;						// 하한 순위
						item.UpperRanking = System.Convert.ToInt16(sheet[row, 3]);col++;						// 상한 순위
						// ToInt32 accepts the full int range.
						item.MailBoxIndex = System.Convert.ToInt32(sheet[row, 4]);col++;						// 메일 번호

                        // Check duplicate primary key
                        foreach (GuildRankingReward.Values target in list)
                        {
						    // Unique key check
						    if (target.GuildRankingAutoIndex == item.GuildRankingAutoIndex)
			                    throw new System.Exception("GuildRankingReward.GuildRankingAutoIndex:" + target.GuildRankingAutoIndex.ToString() + ") Duplicated!!");
			            }
						// Added only after no earlier row in this call had the same key.
						Add(item);
					}
				}
				catch (System.Exception e)
				{
					// Example: a failure at sheet index 7 is reported as row 8, with the column
					// letter built from col + 65.
					throw new System.Exception(" convert failure : excel(WD_GuildRankingReward).sheet(GuildRankingReward) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString() + "\n" + e.ToString());
				}
				// Releases the importer after a load that completed.
				importer.Dispose();
			}
			
			public static void ReadString(Dictionary<string, string> map)
			{
			}

			/// <summary>
			/// Writes each row as one packet in list order; Loader.WriteFile sends this into a temp
			/// file.
			/// </summary>
			public static void WriteFile(System.IO.Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach (Values item in list)
				{
					packet.clear();
					item.WritePacket(packet);
					packet.setValidPacket(true);
					// Exactly getPacketSize() bytes per record, which is the unit that
					// ReadStream's PacketBuffer splits out again.
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}
	}
}
