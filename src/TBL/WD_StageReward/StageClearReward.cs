/*
 * Holds the stage clear reward table in memory and converts it between a spreadsheet sheet and a
 * packet stream. ExcelLoad parses sheet rows into Values records and registers each one through
 * Add, which fills both the ordered list and the map keyed by StageRewardIndex. WriteFile then
 * serializes the list in that order, one packet per record. Values defines the field layout, so
 * its Write and Read must visit the fields in the same order. Its nested Factory must be
 * registered through Init before factoryObject returns anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
namespace WD_StageReward
{
public class StageClearReward {


	/// <summary>
	/// Keeps rows in load order; WriteFile emits them in this order.
	/// </summary>
	public static List<Values> list = new List<Values>();
	/// <summary>
	/// Lookup by StageRewardIndex; a repeated index replaces the earlier entry here while the list
	/// keeps both.
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();

	public static void Add(Values item) {
		StageClearReward.list.Add(item);
		StageClearReward.map[item.StageRewardIndex] = item;
	}

	public static void ExcelLoad(string path, string language, string languageType) {
		int _row = 0;
		int _col = 0;
		ExcelImporter importer = new ExcelImporter();
		try {
			importer.Open(path);
			string[,] values = importer.GetSheet("StageClearReward", language);

			StageClearReward.list.Clear();

			// Starts at index 4, so the first four rows are never parsed as data. An EOF marker in
			// any case or an empty first cell ends the table, and a row whose first cell begins
			// with '#' is skipped.
			for(_row = 4; _row < values.GetLength(0); _row++) {
				Values value = new Values();
				if (values[_row, 0].ToUpper() == "EOF" || values[_row, 0].Length == 0) {
					break;
				}
				if (values[_row, 0][0] == '#') {
					continue;
				}

				// _col is set before each conversion so the catch can locate a failing cell;
				// column 2 is never read. Convert.ToInt16 throws on a value outside -32768..32767,
				// such as 40000 in ThemeNum.
				_col = 0; value.StageRewardIndex = Convert.ToInt32(values[_row, _col]);
				_col = 1; value.RewardIndex = Convert.ToInt32(values[_row, _col]);
				_col = 3; value.ThemeNum = Convert.ToInt16(values[_row, _col]);
				_col = 4; value.Difficulty = Convert.ToInt16(values[_row, _col]);
				_col = 5; value.NeedStarCount = Convert.ToInt16(values[_row, _col]);
				_col = 6; value.MailBoxIndex = Convert.ToInt32(values[_row, _col]);
				_col = 7; value.ItemName = Convert.ToInt32(values[_row, _col]);
				_col = 8; value.ItemDescription = Convert.ToInt32(values[_row, _col]);
				// Linear scan over the rows already added, so a repeated StageRewardIndex aborts
				// the whole load instead of silently overwriting the map entry.
				foreach (Values items in StageClearReward.list) {
					if (items.StageRewardIndex == value.StageRewardIndex)
						throw new Exception("StageClearReward.StageRewardIndex:" + items.StageRewardIndex + ") Duplicated!!");
				}
				StageClearReward.Add(value);
			}
		}
		catch (Exception ex) {
			// Reports one-based spreadsheet coordinates: array index _row 4 prints as row 5, and
			// _col 5 becomes 65+5 = 'F'.
			throw new Exception(" convert failure : excel(WD_StageReward).sheet(StageClearReward) row:" + (_row + 1) + " col:" + Convert.ToChar(_col + 65) + "\n" + ex.ToString());
		}
		importer.Dispose();
	}


	public static void ReadString(Dictionary<string,string> map) {
	}


	public static void WriteFile(Stream stream) {
		Packet pk = new Packet();
		foreach (Values value in StageClearReward.list) {
			pk.clear();
			value.WritePacket(pk);
			pk.setValidPacket(true);
			stream.Write(pk.getPacketBuffer(), 0, pk.getPacketSize());
		}
	}

	[Serializable]
	public class Values : Protocol {
		public int StageRewardIndex;
		public int RewardIndex;
		public short ThemeNum;
		public short Difficulty;
		public short NeedStarCount;
		public int MailBoxIndex;
		public int ItemName;
		public int ItemDescription;

		public Values() {
		}

		public override Protocol Create() {
			return new Values();
		}
		public override string repository_id() {
			return "TBL.WD_StageReward.StageClearReward";
		}
		public override void Init() {
			Init(this);
		}

		public static void Init(Values self) {
			self.StageRewardIndex = 0;
			self.RewardIndex = 0;
			self.ThemeNum = 0;
			self.Difficulty = 0;
			self.NeedStarCount = 0;
			self.MailBoxIndex = 0;
			self.ItemName = 0;
			self.ItemDescription = 0;
		}

		public override ProtocolFactory factoryObject() {
			return Factory.Instance();
		}

		public void CopyFrom(Values arg) {
			this.StageRewardIndex = arg.StageRewardIndex;
			this.RewardIndex = arg.RewardIndex;
			this.ThemeNum = arg.ThemeNum;
			this.Difficulty = arg.Difficulty;
			this.NeedStarCount = arg.NeedStarCount;
			this.MailBoxIndex = arg.MailBoxIndex;
			this.ItemName = arg.ItemName;
			this.ItemDescription = arg.ItemDescription;
		}

		/// <summary>
		/// Returns true only when all eight fields are equal; despite the variable name, true means
		/// no difference.
		/// </summary>
		public bool Compare(Values arg) {
			bool changed = true;
			changed &= (this.StageRewardIndex == arg.StageRewardIndex);
			changed &= (this.RewardIndex == arg.RewardIndex);
			changed &= (this.ThemeNum == arg.ThemeNum);
			changed &= (this.Difficulty == arg.Difficulty);
			changed &= (this.NeedStarCount == arg.NeedStarCount);
			changed &= (this.MailBoxIndex == arg.MailBoxIndex);
			changed &= (this.ItemName == arg.ItemName);
			changed &= (this.ItemDescription == arg.ItemDescription);
			return changed;
		}

		/// <summary>
		/// Writes the base Protocol part before the table fields.
		/// </summary>
		public override void WritePacket(Packet packet) {
			Protocol.Write(packet, this);
			Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			Values value = this;
			Read(packet, ref value);
		}

		/// <summary>
		/// Field order and widths here define the packet layout and must match Read exactly;
		/// ThemeNum, Difficulty and NeedStarCount are written as shorts.
		/// </summary>
		public static void Write(Packet packet, Values arg) {
			Protocol.Write(packet, arg.StageRewardIndex);
			Protocol.Write(packet, arg.RewardIndex);
			Protocol.Write(packet, arg.ThemeNum);
			Protocol.Write(packet, arg.Difficulty);
			Protocol.Write(packet, arg.NeedStarCount);
			Protocol.Write(packet, arg.MailBoxIndex);
			Protocol.Write(packet, arg.ItemName);
			Protocol.Write(packet, arg.ItemDescription);
		}
		public static void Read(Packet packet, ref Values arg) {
			Protocol.Read(packet, ref arg.StageRewardIndex);
			Protocol.Read(packet, ref arg.RewardIndex);
			Protocol.Read(packet, ref arg.ThemeNum);
			Protocol.Read(packet, ref arg.Difficulty);
			Protocol.Read(packet, ref arg.NeedStarCount);
			Protocol.Read(packet, ref arg.MailBoxIndex);
			Protocol.Read(packet, ref arg.ItemName);
			Protocol.Read(packet, ref arg.ItemDescription);
		}

		public class Factory : ReaL.ProtocolFactory {
			public Factory() {
			}

			public static Factory selfInstance = null;
			/// <summary>
			/// Registers one factory under "WD_StageReward" with the broker and returns early on
			/// later calls, so Instance stays null until the first call.
			/// </summary>
			public static void Init() {
				if (selfInstance != null) return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_StageReward", 0, new Factory());
			}
			public static new Factory Instance() {
				return selfInstance;
			}
			public override string repository_id() {
				return "TBL.WD_StageReward.StageClearReward";
			}
			public override Protocol Create() {
				return new Values();
			}
		}
	}
}

}
}
