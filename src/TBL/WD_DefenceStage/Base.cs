/*
 * Defines the defence-stage record read from the "Base" sheet: stage settings such as floor,
 * script and string indices, time limit and scores, plus an attacking party of three heroes and
 * six soldiers with their levels. Values copies, compares and packet-encodes every field, and it
 * writes each array behind a length prefix. Its nested Factory is registered once with
 * ProtocolBroker. ExcelLoad turns each sheet row into a Values and stores it with Add in the
 * static list and map. WriteFile then emits one packet per list entry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_DefenceStage
{
	/*
	* Values
	* 던전을 공략할 수 있는 기본적인 정보를 기록
	*/
	public class Base
	{
		[System.Serializable]
		public class Values : Protocol
		{
			/// <summary>
			/// Key field: map is keyed on it, and ExcelLoad rejects a value already loaded.
			/// </summary>
			public int	Index	= 0;	// 순번
			public short	IsCurUse	= 0;
			public short	FloorNumber	= 0;	// 층수
			public int	StartScriptIndex	= 0;	// 타이틀에서 대화 국번(시작 대사)
			public string	XML_Name	= string.Empty;	// 전투에 사용할 던전 xml 이름
			public string	Story_XML_Name	= string.Empty;	// 던전 스토리 Xml
			public int	TitleString_Index	= 0;	// 던전 이름
			public int	DescString_Index	= 0;	// 공략하기 뷰에 나타날 내용
			public int	MailBoxIndex	= 0;	// MailBox.Index
			public int	PlayTime	= 0;	// 던전 클리어 시간 제한(분단위)
			public int	DestroyRate	= 0;	// 적 파괴율
			public int	RankPoint	= 0;	// 던전 공략 시 획득 점수
			public int	AttackerName_Index	= 0;	// 공격대 이름
			public short	AttackerLevel	= 0;	// 공격대 레벨
			public int	AttackThumbHeroIndex	= 0;	// 공략 뷰에 나타나는 공격대의 썸네일 이미지
			/// <summary>
			/// The lengths 3 and 6 are set here and again in Init. ExcelLoad, CopyFrom and Compare
			/// address slots 0 to 2 and 0 to 5 directly, so these lengths must not shrink. Slot k
			/// of each hero or soldier array pairs with slot k of the matching level array.
			/// </summary>
			public int[]	SetHeroes 	= new int[3];	// 공격대 영웅의 Hero.Index
			public short[]	SetHeroLvs 	= new short[3];	// 공격대 영웅의 레벨
			public int[]	SetSoldiers 	= new int[6];	// 공격대 병력의 Soldier.Index
			public short[]	SetSoldierLvs 	= new short[6];	// 공격대 병력의 레벨

			public Values()
			{
			}
			public override Protocol Create()
			{
				return new Base.Values();
			}
			public override string repository_id()
			{
				return "TBL.WD_DefenceStage.Base";
			}
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Each array is replaced with a freshly allocated zeroed one rather than cleared in
			/// place, so an array reference taken earlier keeps its old values.
			/// </summary>
			public static void Init(Base.Values self)
			{
				self.Index		= 0;
				self.IsCurUse		= 0;
				self.FloorNumber		= 0;
				self.StartScriptIndex		= 0;
				self.XML_Name		= string.Empty;
				self.Story_XML_Name		= string.Empty;
				self.TitleString_Index		= 0;
				self.DescString_Index		= 0;
				self.MailBoxIndex		= 0;
				self.PlayTime		= 0;
				self.DestroyRate		= 0;
				self.RankPoint		= 0;
				self.AttackerName_Index		= 0;
				self.AttackerLevel		= 0;
				self.AttackThumbHeroIndex		= 0;
				self.SetHeroes		= new int[3];
				self.SetHeroLvs		= new short[3];
				self.SetSoldiers		= new int[6];
				self.SetSoldierLvs		= new short[6];
			}
			public override ProtocolFactory factoryObject()
			{
				return Base.Values.Factory.Instance();
			}
			/// <summary>
			/// Array elements are copied into this instance's own arrays, so the copy does not take
			/// over arg's arrays and later changes to either object stay separate.
			/// </summary>
			public void CopyFrom(Base.Values arg)
			{
				Index		= arg.Index;
				IsCurUse		= arg.IsCurUse;
				FloorNumber		= arg.FloorNumber;
				StartScriptIndex		= arg.StartScriptIndex;
				XML_Name		= arg.XML_Name;
				Story_XML_Name		= arg.Story_XML_Name;
				TitleString_Index		= arg.TitleString_Index;
				DescString_Index		= arg.DescString_Index;
				MailBoxIndex		= arg.MailBoxIndex;
				PlayTime		= arg.PlayTime;
				DestroyRate		= arg.DestroyRate;
				RankPoint		= arg.RankPoint;
				AttackerName_Index		= arg.AttackerName_Index;
				AttackerLevel		= arg.AttackerLevel;
				AttackThumbHeroIndex		= arg.AttackThumbHeroIndex;
				SetHeroes[0] = arg.SetHeroes[0];
				SetHeroes[1] = arg.SetHeroes[1];
				SetHeroes[2] = arg.SetHeroes[2];
				SetHeroLvs[0] = arg.SetHeroLvs[0];
				SetHeroLvs[1] = arg.SetHeroLvs[1];
				SetHeroLvs[2] = arg.SetHeroLvs[2];
				SetSoldiers[0] = arg.SetSoldiers[0];
				SetSoldiers[1] = arg.SetSoldiers[1];
				SetSoldiers[2] = arg.SetSoldiers[2];
				SetSoldiers[3] = arg.SetSoldiers[3];
				SetSoldiers[4] = arg.SetSoldiers[4];
				SetSoldiers[5] = arg.SetSoldiers[5];
				SetSoldierLvs[0] = arg.SetSoldierLvs[0];
				SetSoldierLvs[1] = arg.SetSoldierLvs[1];
				SetSoldierLvs[2] = arg.SetSoldierLvs[2];
				SetSoldierLvs[3] = arg.SetSoldierLvs[3];
				SetSoldierLvs[4] = arg.SetSoldierLvs[4];
				SetSoldierLvs[5] = arg.SetSoldierLvs[5];
			}
			/// <summary>
			/// The &amp;= does not short-circuit, so every field is compared; the result is true
			/// only if all scalars, strings and array slots match.
			/// </summary>
			public bool Compare(Base.Values arg)
			{
				bool	result = true;
				result &= Index == arg.Index;
				result &= IsCurUse == arg.IsCurUse;
				result &= FloorNumber == arg.FloorNumber;
				result &= StartScriptIndex == arg.StartScriptIndex;
				result &= XML_Name == arg.XML_Name;
				result &= Story_XML_Name == arg.Story_XML_Name;
				result &= TitleString_Index == arg.TitleString_Index;
				result &= DescString_Index == arg.DescString_Index;
				result &= MailBoxIndex == arg.MailBoxIndex;
				result &= PlayTime == arg.PlayTime;
				result &= DestroyRate == arg.DestroyRate;
				result &= RankPoint == arg.RankPoint;
				result &= AttackerName_Index == arg.AttackerName_Index;
				result &= AttackerLevel == arg.AttackerLevel;
				result &= AttackThumbHeroIndex == arg.AttackThumbHeroIndex;
				result &= SetHeroes[0] == arg.SetHeroes[0];
				result &= SetHeroes[1] == arg.SetHeroes[1];
				result &= SetHeroes[2] == arg.SetHeroes[2];
				result &= SetHeroLvs[0] == arg.SetHeroLvs[0];
				result &= SetHeroLvs[1] == arg.SetHeroLvs[1];
				result &= SetHeroLvs[2] == arg.SetHeroLvs[2];
				result &= SetSoldiers[0] == arg.SetSoldiers[0];
				result &= SetSoldiers[1] == arg.SetSoldiers[1];
				result &= SetSoldiers[2] == arg.SetSoldiers[2];
				result &= SetSoldiers[3] == arg.SetSoldiers[3];
				result &= SetSoldiers[4] == arg.SetSoldiers[4];
				result &= SetSoldiers[5] == arg.SetSoldiers[5];
				result &= SetSoldierLvs[0] == arg.SetSoldierLvs[0];
				result &= SetSoldierLvs[1] == arg.SetSoldierLvs[1];
				result &= SetSoldierLvs[2] == arg.SetSoldierLvs[2];
				result &= SetSoldierLvs[3] == arg.SetSoldierLvs[3];
				result &= SetSoldierLvs[4] == arg.SetSoldierLvs[4];
				result &= SetSoldierLvs[5] == arg.SetSoldierLvs[5];
				return result;
			}
			public override void WritePacket(Packet	packet)
			{
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet	packet)
			{
				Base.Values value = this;
				Read(packet, ref value);
			}
			/// <summary>
			/// This order defines the wire format and Read must follow it exactly. Each array is
			/// written as its Length and then its elements, so a record carries 3, 3, 6 and 6
			/// elements after the scalar fields.
			/// </summary>
			public static void Write(Packet packet, Base.Values	arg)
			{
				//--Write Fixed Length Code
				//--Key Field
				Write(packet, arg.Index);
				Write(packet, arg.IsCurUse);
				Write(packet, arg.FloorNumber);
				Write(packet, arg.StartScriptIndex);
				Write(packet, arg.XML_Name);
				Write(packet, arg.Story_XML_Name);
				Write(packet, arg.TitleString_Index);
				Write(packet, arg.DescString_Index);
				Write(packet, arg.MailBoxIndex);
				Write(packet, arg.PlayTime);
				Write(packet, arg.DestroyRate);
				Write(packet, arg.RankPoint);
				Write(packet, arg.AttackerName_Index);
				Write(packet, arg.AttackerLevel);
				Write(packet, arg.AttackThumbHeroIndex);
				Write(packet, arg.SetHeroes.Length);
				foreach(var write in arg.SetHeroes)
				{
					Write(packet, write);
				}
				Write(packet, arg.SetHeroLvs.Length);
				foreach(var write in arg.SetHeroLvs)
				{
					Write(packet, write);
				}
				Write(packet, arg.SetSoldiers.Length);
				foreach(var write in arg.SetSoldiers)
				{
					Write(packet, write);
				}
				Write(packet, arg.SetSoldierLvs.Length);
				foreach(var write in arg.SetSoldierLvs)
				{
					Write(packet, write);
				}
			}
			/// <summary>
			/// Each array count is taken from the packet, and the elements fill the arrays already
			/// on arg starting at index 0. Slots past the count keep their previous values.
			/// </summary>
			public static void Read(Packet packet, ref	Base.Values	arg)
			{
				//--Key Field
				Read(packet, ref arg.Index);
				Read(packet, ref arg.IsCurUse);
				Read(packet, ref arg.FloorNumber);
				Read(packet, ref arg.StartScriptIndex);
				Read(packet, ref arg.XML_Name);
				Read(packet, ref arg.Story_XML_Name);
				Read(packet, ref arg.TitleString_Index);
				Read(packet, ref arg.DescString_Index);
				Read(packet, ref arg.MailBoxIndex);
				Read(packet, ref arg.PlayTime);
				Read(packet, ref arg.DestroyRate);
				Read(packet, ref arg.RankPoint);
				Read(packet, ref arg.AttackerName_Index);
				Read(packet, ref arg.AttackerLevel);
				Read(packet, ref arg.AttackThumbHeroIndex);
				int	SetHeroes_Length1 = 0;
				Read(packet, ref	SetHeroes_Length1);
				for (int ix = 0; ix < SetHeroes_Length1; ++ix)
				{
					Read(packet, ref	arg.SetHeroes[ix]);
				}
				int	SetHeroLvs_Length1 = 0;
				Read(packet, ref	SetHeroLvs_Length1);
				for (int ix = 0; ix < SetHeroLvs_Length1; ++ix)
				{
					Read(packet, ref	arg.SetHeroLvs[ix]);
				}
				int	SetSoldiers_Length1 = 0;
				Read(packet, ref	SetSoldiers_Length1);
				for (int ix = 0; ix < SetSoldiers_Length1; ++ix)
				{
					Read(packet, ref	arg.SetSoldiers[ix]);
				}
				int	SetSoldierLvs_Length1 = 0;
				Read(packet, ref	SetSoldierLvs_Length1);
				for (int ix = 0; ix < SetSoldierLvs_Length1; ++ix)
				{
					Read(packet, ref	arg.SetSoldierLvs[ix]);
				}
			}
			public class Factory : ProtocolFactory
			{
				static public Factory selfInstance = null;
				public static void Init()
				{
					if (Base.Values.Factory.selfInstance != null)
						return;

					// The null check makes repeat calls return at once. The factory is registered
					// under the name "WD_DefenceStage" with 0 as the second argument.
					Base.Values.Factory.selfInstance = (Base.Values.Factory)ProtocolBroker.registProtocolFactory("WD_DefenceStage", 0, new Factory());
				}

				public static Factory Instance()
				{
					return Base.Values.Factory.selfInstance;
				}
				public override string repository_id()
				{
					// Must equal the case label in Loader.ReadStream, which picks the container by
					// this string.
					return "TBL.WD_DefenceStage.Base";
				}
				public override Protocol Create()
				{
					return new Base.Values();
				}
			}
		}
		/// <summary>
		/// list keeps load order and any duplicates; map holds one entry per Index, and a later Add
		/// with the same Index replaces the earlier map entry.
		/// </summary>
		public static List<Values>	list = new List<Values>();
		public static Dictionary<int, Values>	map = new Dictionary<int, Values>();

		public static void	Add(Values item)
		{
			list.Add(item);
			//--Key Field
			map[item.Index] = item;
		}
		public static void	ExcelLoad(string path,string language, string languageType)
		{
			int	j = 0;
			int	i = 0;
			ExcelImporter	excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				string[,] chars	= excel.GetSheet("Base",language);

				list.Clear();
				// Row indices 0 to 3 are skipped. A first cell of EOF in any letter case, or an
				// empty one, ends the table, and a first cell starting with '#' skips the row.
				// languageType plays no part here.
				for (j = 4; j < chars.GetLength(0); j ++) {
					Values	item = new Values();
					if (chars[j, 0].ToUpper() == "EOF" || chars[j, 0].Length == 0) {
						break;
					}
					if (chars[j, 0][0] == '#') {
						continue;
					}

					// Column 0 is the key and column 1 is not read. Columns 2 to 33 map in order
					// onto the scalar fields and then the array slots. Each numeric conversion
					// throws on text that is not a number or does not fit, for example 40000 in a
					// short column. After every successful conversion i is raised by one for the
					// error message.
					item.Index	= Convert.ToInt32	(chars[j, 0]);		i ++;	//순번
					item.IsCurUse	= Convert.ToInt16	(chars[j, 2]);		i ++;
					item.FloorNumber	= Convert.ToInt16	(chars[j, 3]);		i ++;	//층수
					item.StartScriptIndex	= Convert.ToInt32	(chars[j, 4]);		i ++;	//타이틀에서 대화 국번(시작 대사)
					item.XML_Name	= Convert.ToString	(chars[j, 5]);		i ++;	//전투에 사용할 던전 xml 이름
					item.Story_XML_Name	= Convert.ToString	(chars[j, 6]);		i ++;	//던전 스토리 Xml
					item.TitleString_Index	= Convert.ToInt32	(chars[j, 7]);		i ++;	//던전 이름
					item.DescString_Index	= Convert.ToInt32	(chars[j, 8]);		i ++;	//공략하기 뷰에 나타날 내용
					item.MailBoxIndex	= Convert.ToInt32	(chars[j, 9]);		i ++;	//MailBox.Index
					item.PlayTime	= Convert.ToInt32	(chars[j, 10]);		i ++;	//던전 클리어 시간 제한(분단위)
					item.DestroyRate	= Convert.ToInt32	(chars[j, 11]);		i ++;	//적 파괴율
					item.RankPoint	= Convert.ToInt32	(chars[j, 12]);		i ++;	//던전 공략 시 획득 점수
					item.AttackerName_Index	= Convert.ToInt32	(chars[j, 13]);		i ++;	//공격대 이름
					item.AttackerLevel	= Convert.ToInt16	(chars[j, 14]);		i ++;	//공격대 레벨
					item.AttackThumbHeroIndex	= Convert.ToInt32	(chars[j, 15]);		i ++;	//공략 뷰에 나타나는 공격대의 썸네일 이미지
					// Columns 16 to 18 fill hero slots 0 to 2, and columns 19 to 21 fill their
					// levels in the same slot order.
					item.SetHeroes[0]	= Convert.ToInt32	(chars[j, 16]);		i ++;	//공격대 영웅의 Hero.Index
					item.SetHeroes[1]	= Convert.ToInt32	(chars[j, 17]);		i ++;	//공격대 영웅의 Hero.Index
					item.SetHeroes[2]	= Convert.ToInt32	(chars[j, 18]);;		i ++;	//공격대 영웅의 Hero.Index
					item.SetHeroLvs[0]	= Convert.ToInt16	(chars[j, 19]);		i ++;	//공격대 영웅의 레벨
					item.SetHeroLvs[1]	= Convert.ToInt16	(chars[j, 20]);		i ++;	//공격대 영웅의 레벨
					item.SetHeroLvs[2]	= Convert.ToInt16	(chars[j, 21]);		i ++;	//공격대 영웅의 레벨
					// Columns 22 to 27 fill soldier slots 0 to 5, and columns 28 to 33 fill their
					// levels.
					item.SetSoldiers[0]	= Convert.ToInt32	(chars[j, 22]);		i ++;	//공격대 병력의 Soldier.Index
					item.SetSoldiers[1]	= Convert.ToInt32	(chars[j, 23]);		i ++;	//공격대 병력의 Soldier.Index
					item.SetSoldiers[2]	= Convert.ToInt32	(chars[j, 24]);		i ++;	//공격대 병력의 Soldier.Index
					item.SetSoldiers[3]	= Convert.ToInt32	(chars[j, 25]);		i ++;	//공격대 병력의 Soldier.Index
					item.SetSoldiers[4]	= Convert.ToInt32	(chars[j, 26]);		i ++;	//공격대 병력의 Soldier.Index
					item.SetSoldiers[5]	= Convert.ToInt32	(chars[j, 27]);		i ++;	//공격대 병력의 Soldier.Index
					item.SetSoldierLvs[0]	= Convert.ToInt16	(chars[j, 28]);		i ++;	//공격대 병력의 레벨
					item.SetSoldierLvs[1]	= Convert.ToInt16	(chars[j, 29]);		i ++;	//공격대 병력의 레벨
					item.SetSoldierLvs[2]	= Convert.ToInt16	(chars[j, 30]);		i ++;	//공격대 병력의 레벨
					item.SetSoldierLvs[3]	= Convert.ToInt16	(chars[j, 31]);		i ++;	//공격대 병력의 레벨
					item.SetSoldierLvs[4]	= Convert.ToInt16	(chars[j, 32]);		i ++;	//공격대 병력의 레벨
					item.SetSoldierLvs[5]	= Convert.ToInt16	(chars[j, 33]);		i ++;	//공격대 병력의 레벨
					// A linear scan over the rows loaded so far rejects a repeated Index, so load
					// time grows with the square of the row count.
					foreach(Values saveItem in list){
						//--Key Field
						if(saveItem.Index == item.Index){
							throw (new Exception("Base.Index:"+saveItem.Index+") Duplicated!!"));
						}
					}
					Add(item);
				}
			}
			catch(Exception e)
			{
				// Any failure is rethrown with the 1-based row, so a failure at j = 4 reports row
				// 5. The column letter is i + 65, where i counts the conversions finished in this
				// call and 0 gives 'A'.
				throw (new Exception(" convert failure : excel(WD_DefenceStage).sheet(Base)" + " row:" + (j + 1) + " col:" + Convert.ToChar(i + 65) + "\n" + e.ToString()));
			}
			excel.Dispose();
		}
		public static void	ReadString(Dictionary<string, string> map)
		{
		}
		public static void WriteFile(Stream stream)
		{
			// One packet object is reused: each entry clears it, fills it, marks it valid and
			// writes its used bytes, so an empty list writes nothing.
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

	};//public class Base
}
