/*
 * Holds four tables that pair a byte index with an atlas name and a sprite name: GuildEmblemBG,
 * GuildEmblemLogo, GuildEmblemOutline and GuildEmblemFlag, all built the same way. Each table's
 * ExcelLoad reads its own sheet row by row into a Values object and stores it through Add in the
 * static list and the byte-keyed map. WriteFile then streams the list out as one packet per row.
 * Values serializes itself through ReaL.Protocol, and Factory.Init must register each table with
 * ReaL.ProtocolBroker before factoryObject returns anything but null.
 */
using System;
namespace TBL.WD_GuildEmblem
{
	/// <summary>
	/// Static container for the background table; list and map are shared process-wide, so every
	/// load and write goes through the same two collections.
	/// </summary>
	public class GuildEmblemBG
	{
		/// <summary>
		/// One row of the table, and also the protocol object that is written to and read from
		/// packets.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			/// <summary>
			/// A byte key, so a table can hold at most 256 distinct indices (0 to 255); it is both
			/// the map key and the key the ExcelLoad duplicate check compares.
			/// </summary>
			public byte GuildEmblemBGAutoIndex;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;

			public Values(){}

			public override ReaL.Protocol Create(){ return new Values();}
			/// <summary>
			/// Readers tell rows apart by this string, as Loader.ReadStream in WD_GuildRanking does
			/// for its tables, so it must differ from every other table's id and match the id on
			/// its Factory.
			/// </summary>
			public override string repository_id(){ return "TBL.WD_GuildEmblem.GuildEmblemBG";}

			public override void Init() { Init(this);}
			/// <summary>
			/// Resets the row to the same values the field initializers give a new instance.
			/// </summary>
			public static void Init(Values self)
			{
				self.GuildEmblemBGAutoIndex = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
			}
			

			/// <summary>
			/// Returns null until Factory.Init has run, because selfInstance is only set there.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject(){ return Factory.Instance();}

			/// <summary>
			/// Copies the two string references rather than the text; since strings are immutable,
			/// the copy still cannot change the source row.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				GuildEmblemBGAutoIndex = arg.GuildEmblemBGAutoIndex;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
			}
			/// <summary>
			/// Uses &amp;= rather than &amp;&amp;, so all three fields are compared every time. The
			/// strings are compared by value, and a null arg throws NullReferenceException.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= this.GuildEmblemBGAutoIndex == arg.GuildEmblemBGAutoIndex;
				ret &= this.AtlasName == arg.AtlasName;
				ret &= this.SpriteName == arg.SpriteName;
				return ret;
			}

			/// <summary>
			/// The first call passes this typed as ReaL.Protocol, so it binds to the inherited
			/// Protocol-level overload rather than the static Write below. Base data therefore goes
			/// into the packet before the three fields.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				Write(packet,this as ReaL.Protocol);
				Write(packet,this);
			}

			/// <summary>
			/// C# does not allow this to be passed by ref inside a class, so the row goes through a
			/// local; Read fills the fields of the same object in place.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values arg = this;
				Read(packet,ref arg);
			}

            /// <summary>
            /// The field order here (index, atlas, sprite) must match Read exactly, or fields are
            /// read into the wrong members.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet,arg.GuildEmblemBGAutoIndex);
				ReaL.Protocol.Write(packet,arg.AtlasName);
				ReaL.Protocol.Write(packet,arg.SpriteName);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet,ref arg.GuildEmblemBGAutoIndex);
				ReaL.Protocol.Read(packet,ref arg.AtlasName);
				ReaL.Protocol.Read(packet,ref arg.SpriteName);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				/// <summary>
				/// Null until Init registers the factory; Instance and factoryObject hand out this
				/// value.
				/// </summary>
				public static Factory selfInstance = null;

				/// <summary>
				/// A second call returns early, so the table is registered once. It registers under
				/// group "WD_GuildEmblem" with id 0, and the other tables in this file use 1, 2 and
				/// 3. The as cast leaves selfInstance null if the broker returns an object that is
				/// not a Factory.
				/// </summary>
				public static void Init()
				{
					if (selfInstance != null) return;
					selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_GuildEmblem",0,new Factory()) as Factory;
				}
				public static Factory Instance() { return selfInstance;}

				public override string repository_id() { return "TBL.WD_GuildEmblem.GuildEmblemBG";}
				public override ReaL.Protocol Create() { return new Values();}
			}
		}
		public GuildEmblemBG(){}
		/// <summary>
		/// Keeps rows in the order they were added; WriteFile emits them in this order.
		/// </summary>
		public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values >();
		/// <summary>
		/// Lookup by index. When an index is added twice, the later row replaces the earlier one
		/// here.
		/// </summary>
		public static System.Collections.Generic.Dictionary<byte,Values> map = new System.Collections.Generic.Dictionary<byte,Values >();
		/// <summary>
		/// Does no duplicate check of its own: a repeated index appears twice in list but once in
		/// map, holding the later row. ExcelLoad does the check before calling this.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.GuildEmblemBGAutoIndex] = item;
		}
		/// <summary>
		/// Reads the "GuildEmblemBG" sheet for the given language into the table. On any error it
		/// throws an exception that names the row and column where it stopped.
		/// </summary>
		public static void ExcelLoad(string path, string language)
		{
			// Declared outside the try so the catch block can report where conversion stopped.
			int iRow = 0, iCol = 0;
			ExcelImporter e = new ExcelImporter();
			try
			{
				e.Open(path);
				string[,] contents = e.GetSheet("GuildEmblemBG",language);
				// Only list is emptied here; map keeps entries from earlier loads until a row with
				// the same index overwrites them.
				list.Clear();

				// Rows 0 to 3 are never read as data; the first data row is index 4, which is the
				// fifth sheet row.
				for (iRow = 4; iRow < contents.GetLength(0); ++iRow)
				{
					Values p = new Values();
					// Stops at a first cell of "EOF" in any letter case, or at an empty first
					// cell; later rows are ignored even if they hold data.
					if (contents[iRow,0].ToUpper() == "EOF" || contents[iRow,0].Length == 0) break;
					// A first cell that starts with '#' marks a row to skip without ending the
					// load.
					if (contents[iRow,0][0] == '#') continue;

					// Values come from columns 0, 2 and 3; column 1 is never read. Convert.ToByte
					// throws FormatException for text such as "x1" and OverflowException for
					// values outside 0 to 255, such as "300" or "-1".
					p.GuildEmblemBGAutoIndex = Convert.ToByte(contents[iRow,0]); ++iCol;
					p.AtlasName = Convert.ToString(contents[iRow,2]); ++iCol;
					p.SpriteName = Convert.ToString(contents[iRow,3]); ++iCol;
					// Linear scan of the rows loaded so far; a repeated index aborts the whole
					// load through the catch below.
					foreach(Values item in list)
					{
						if (item.GuildEmblemBGAutoIndex == p.GuildEmblemBGAutoIndex) throw new Exception("GuildEmblemBG.GuildEmblemBGAutoIndex:"+item.GuildEmblemBGAutoIndex.ToString() + ") Duplicated!!");
					}

					Add(p);
				}
			}
			catch(Exception ex)
			{
				// Rows are reported 1-based and 65 is 'A', so a failure at iRow 4 with iCol 0
				// reads "row:5 col:A". The inner exception text is appended after a newline.
				throw new Exception(" convert failure : excel(WD_GuildEmblem).sheet(GuildEmblemBG)"+
				" row:" +(iRow+1)+" col:" + Convert.ToChar(iCol+65) +"\n"+ ex.ToString());
			}
			e.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}
		/// <summary>
		/// Reuses one Packet for every row. clear empties it before each row, so a buffer never
		/// carries the previous row, and the packet is marked valid before its bytes are taken. An
		/// empty list writes nothing.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Values row in list) {
				packet.clear();
				row.WritePacket(packet);
				packet.setValidPacket(true);
				// Rows are written back to back into the caller's stream, so several tables
				// written to one stream follow one another in call order.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	/// <summary>
	/// Same layout and load rules as GuildEmblemBG; only the sheet name, the repository id and the
	/// factory id differ.
	/// </summary>
	public class GuildEmblemLogo
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public byte GuildEmblemLogoAutoIndex;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;

			public Values(){}

			public override ReaL.Protocol Create(){ return new Values();}
			public override string repository_id(){ return "TBL.WD_GuildEmblem.GuildEmblemLogo";}

			public override void Init() { Init(this);}
			public static void Init(Values self)
			{
				self.GuildEmblemLogoAutoIndex = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
			}
			

			public override ReaL.ProtocolFactory factoryObject(){ return Factory.Instance();}

			public void CopyFrom(Values arg)
			{
				GuildEmblemLogoAutoIndex = arg.GuildEmblemLogoAutoIndex;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
			}
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= this.GuildEmblemLogoAutoIndex == arg.GuildEmblemLogoAutoIndex;
				ret &= this.AtlasName == arg.AtlasName;
				ret &= this.SpriteName == arg.SpriteName;
				return ret;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				Write(packet,this as ReaL.Protocol);
				Write(packet,this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values arg = this;
				Read(packet,ref arg);
			}

            public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet,arg.GuildEmblemLogoAutoIndex);
				ReaL.Protocol.Write(packet,arg.AtlasName);
				ReaL.Protocol.Write(packet,arg.SpriteName);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet,ref arg.GuildEmblemLogoAutoIndex);
				ReaL.Protocol.Read(packet,ref arg.AtlasName);
				ReaL.Protocol.Read(packet,ref arg.SpriteName);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null) return;
					// Registered as id 1 in the "WD_GuildEmblem" group.
					selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_GuildEmblem",1,new Factory()) as Factory;
				}
				public static Factory Instance() { return selfInstance;}

				public override string repository_id() { return "TBL.WD_GuildEmblem.GuildEmblemLogo";}
				public override ReaL.Protocol Create() { return new Values();}
			}
		}
		public GuildEmblemLogo(){}
		public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values >();
		public static System.Collections.Generic.Dictionary<byte,Values> map = new System.Collections.Generic.Dictionary<byte,Values >();
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.GuildEmblemLogoAutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language)
		{
			int iRow = 0, iCol = 0;
			ExcelImporter e = new ExcelImporter();
			try
			{
				e.Open(path);
				string[,] contents = e.GetSheet("GuildEmblemLogo",language);
				list.Clear();

				for (iRow = 4; iRow < contents.GetLength(0); ++iRow)
				{
					Values p = new Values();
					if (contents[iRow,0].ToUpper() == "EOF" || contents[iRow,0].Length == 0) break;
					if (contents[iRow,0][0] == '#') continue;

					// Same column layout as the other sheets: index in column 0, atlas in column
					// 2, sprite in column 3.
					p.GuildEmblemLogoAutoIndex = Convert.ToByte(contents[iRow,0]); ++iCol;
					p.AtlasName = Convert.ToString(contents[iRow,2]); ++iCol;
					p.SpriteName = Convert.ToString(contents[iRow,3]); ++iCol;
					foreach(Values item in list)
					{
						if (item.GuildEmblemLogoAutoIndex == p.GuildEmblemLogoAutoIndex) throw new Exception("GuildEmblemLogo.GuildEmblemLogoAutoIndex:"+item.GuildEmblemLogoAutoIndex.ToString() + ") Duplicated!!");
					}

					Add(p);
				}
			}
			catch(Exception ex)
			{
				throw new Exception(" convert failure : excel(WD_GuildEmblem).sheet(GuildEmblemLogo)"+
				" row:" +(iRow+1)+" col:" + Convert.ToChar(iCol+65) +"\n"+ ex.ToString());
			}
			e.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}
		/// <summary>
		/// Writes the logo rows in list order, one packet per row.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Values row in list) {
				packet.clear();
				row.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	/// <summary>
	/// Same layout and load rules as GuildEmblemBG, for the "GuildEmblemOutline" sheet.
	/// </summary>
	public class GuildEmblemOutline
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public byte GuildEmblemOutlineAutoIndex;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;

			public Values(){}

			public override ReaL.Protocol Create(){ return new Values();}
			public override string repository_id(){ return "TBL.WD_GuildEmblem.GuildEmblemOutline";}

			public override void Init() { Init(this);}
			public static void Init(Values self)
			{
				self.GuildEmblemOutlineAutoIndex = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
			}
			

			public override ReaL.ProtocolFactory factoryObject(){ return Factory.Instance();}

			public void CopyFrom(Values arg)
			{
				GuildEmblemOutlineAutoIndex = arg.GuildEmblemOutlineAutoIndex;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
			}
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= this.GuildEmblemOutlineAutoIndex == arg.GuildEmblemOutlineAutoIndex;
				ret &= this.AtlasName == arg.AtlasName;
				ret &= this.SpriteName == arg.SpriteName;
				return ret;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				Write(packet,this as ReaL.Protocol);
				Write(packet,this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values arg = this;
				Read(packet,ref arg);
			}

            public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet,arg.GuildEmblemOutlineAutoIndex);
				ReaL.Protocol.Write(packet,arg.AtlasName);
				ReaL.Protocol.Write(packet,arg.SpriteName);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet,ref arg.GuildEmblemOutlineAutoIndex);
				ReaL.Protocol.Read(packet,ref arg.AtlasName);
				ReaL.Protocol.Read(packet,ref arg.SpriteName);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null) return;
					// Registered as id 2 in the "WD_GuildEmblem" group.
					selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_GuildEmblem",2,new Factory()) as Factory;
				}
				public static Factory Instance() { return selfInstance;}

				public override string repository_id() { return "TBL.WD_GuildEmblem.GuildEmblemOutline";}
				public override ReaL.Protocol Create() { return new Values();}
			}
		}
		public GuildEmblemOutline(){}
		public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values >();
		public static System.Collections.Generic.Dictionary<byte,Values> map = new System.Collections.Generic.Dictionary<byte,Values >();
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.GuildEmblemOutlineAutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language)
		{
			int iRow = 0, iCol = 0;
			ExcelImporter e = new ExcelImporter();
			try
			{
				e.Open(path);
				string[,] contents = e.GetSheet("GuildEmblemOutline",language);
				list.Clear();

				for (iRow = 4; iRow < contents.GetLength(0); ++iRow)
				{
					Values p = new Values();
					if (contents[iRow,0].ToUpper() == "EOF" || contents[iRow,0].Length == 0) break;
					if (contents[iRow,0][0] == '#') continue;

					// A non-numeric or out-of-range index aborts the load here and is reported by
					// the catch below.
					p.GuildEmblemOutlineAutoIndex = Convert.ToByte(contents[iRow,0]); ++iCol;
					p.AtlasName = Convert.ToString(contents[iRow,2]); ++iCol;
					p.SpriteName = Convert.ToString(contents[iRow,3]); ++iCol;
					foreach(Values item in list)
					{
						if (item.GuildEmblemOutlineAutoIndex == p.GuildEmblemOutlineAutoIndex) throw new Exception("GuildEmblemOutline.GuildEmblemOutlineAutoIndex:"+item.GuildEmblemOutlineAutoIndex.ToString() + ") Duplicated!!");
					}

					Add(p);
				}
			}
			catch(Exception ex)
			{
				throw new Exception(" convert failure : excel(WD_GuildEmblem).sheet(GuildEmblemOutline)"+
				" row:" +(iRow+1)+" col:" + Convert.ToChar(iCol+65) +"\n"+ ex.ToString());
			}
			e.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Values row in list) {
				packet.clear();
				row.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	/// <summary>
	/// Same layout and load rules as GuildEmblemBG, for the "GuildEmblemFlag" sheet.
	/// </summary>
	public class GuildEmblemFlag
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public byte GuildEmblemFlagAutoIndex;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;

			public Values(){}

			public override ReaL.Protocol Create(){ return new Values();}
			public override string repository_id(){ return "TBL.WD_GuildEmblem.GuildEmblemFlag";}

			public override void Init() { Init(this);}
			public static void Init(Values self)
			{
				self.GuildEmblemFlagAutoIndex = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
			}
			

			public override ReaL.ProtocolFactory factoryObject(){ return Factory.Instance();}

			public void CopyFrom(Values arg)
			{
				GuildEmblemFlagAutoIndex = arg.GuildEmblemFlagAutoIndex;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
			}
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= this.GuildEmblemFlagAutoIndex == arg.GuildEmblemFlagAutoIndex;
				ret &= this.AtlasName == arg.AtlasName;
				ret &= this.SpriteName == arg.SpriteName;
				return ret;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				Write(packet,this as ReaL.Protocol);
				Write(packet,this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values arg = this;
				Read(packet,ref arg);
			}

            public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet,arg.GuildEmblemFlagAutoIndex);
				ReaL.Protocol.Write(packet,arg.AtlasName);
				ReaL.Protocol.Write(packet,arg.SpriteName);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet,ref arg.GuildEmblemFlagAutoIndex);
				ReaL.Protocol.Read(packet,ref arg.AtlasName);
				ReaL.Protocol.Read(packet,ref arg.SpriteName);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null) return;
					// Registered as id 3 in the "WD_GuildEmblem" group.
					selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_GuildEmblem",3,new Factory()) as Factory;
				}
				public static Factory Instance() { return selfInstance;}

				public override string repository_id() { return "TBL.WD_GuildEmblem.GuildEmblemFlag";}
				public override ReaL.Protocol Create() { return new Values();}
			}
		}
		public GuildEmblemFlag(){}
		public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values >();
		public static System.Collections.Generic.Dictionary<byte,Values> map = new System.Collections.Generic.Dictionary<byte,Values >();
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.GuildEmblemFlagAutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language)
		{
			int iRow = 0, iCol = 0;
			ExcelImporter e = new ExcelImporter();
			try
			{
				e.Open(path);
				string[,] contents = e.GetSheet("GuildEmblemFlag",language);
				list.Clear();

				for (iRow = 4; iRow < contents.GetLength(0); ++iRow)
				{
					Values p = new Values();
					if (contents[iRow,0].ToUpper() == "EOF" || contents[iRow,0].Length == 0) break;
					if (contents[iRow,0][0] == '#') continue;

					p.GuildEmblemFlagAutoIndex = Convert.ToByte(contents[iRow,0]); ++iCol;
					p.AtlasName = Convert.ToString(contents[iRow,2]); ++iCol;
					p.SpriteName = Convert.ToString(contents[iRow,3]); ++iCol;
					foreach(Values item in list)
					{
						if (item.GuildEmblemFlagAutoIndex == p.GuildEmblemFlagAutoIndex) throw new Exception("GuildEmblemFlag.GuildEmblemFlagAutoIndex:"+item.GuildEmblemFlagAutoIndex.ToString() + ") Duplicated!!");
					}

					Add(p);
				}
			}
			catch(Exception ex)
			{
				// Uses the same row and column reporting as the other tables, naming the
				// GuildEmblemFlag sheet.
				throw new Exception(" convert failure : excel(WD_GuildEmblem).sheet(GuildEmblemFlag)"+
				" row:" +(iRow+1)+" col:" + Convert.ToChar(iCol+65) +"\n"+ ex.ToString());
			}
			e.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Values row in list) {
				packet.clear();
				row.WritePacket(packet);
				packet.setValidPacket(true);
				// Writes only getPacketSize bytes, not the full buffer, so each row adds exactly
				// its own packet length to the stream.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
