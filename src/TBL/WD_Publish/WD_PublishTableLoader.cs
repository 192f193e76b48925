/*
 * Two lookup tables, Achievements and SkuIAP, are loaded from worksheets of a spreadsheet, kept in
 * static list and map containers, and written out as a stream of packets. ExcelLoad fills a table
 * row by row through Add, which updates list and map together. WriteFile serializes every list
 * entry through the record's WritePacket. Each record type has a nested Factory that registers
 * with ReaL.ProtocolBroker, and factoryObject returns null until that Factory's Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_Publish
{
	public class Achievements
	{
		[System.SerializableAttribute()]	    
		public class Values : ReaL.Protocol
		{
			public int AutoIndex;
			public string AOS_Code = string.Empty;
			public string IOS_Code = string.Empty;
			
			public Values(){}

			public override ReaL.Protocol Create()
			{
				return new Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_Publish.Achievements";
			}

			public override void Init()
			{
				Init( this );
			}

			/// <summary>
			/// The static form can reset any record, not only this one. Every field goes back to
			/// zero or an empty string.
			/// </summary>
			public static void Init( Values self )
			{
				self.AutoIndex = (int)0;
				self.AOS_Code = string.Empty;
				self.IOS_Code = string.Empty;
			}
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}

			public void CopyFrom( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				AOS_Code = arg.AOS_Code;
				IOS_Code = arg.IOS_Code;
			}

			/// <summary>
			/// Uses &amp;= instead of returning early, so all three fields are compared even after
			/// a mismatch.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool res = true;
				res &= ( AutoIndex == arg.AutoIndex );
				res &= ( AOS_Code == arg.AOS_Code );
				res &= ( IOS_Code == arg.IOS_Code );
				return res;
			}

			/// <summary>
			/// The base ReaL.Protocol part goes into the packet first, then the fields through the
			/// static Write below.
			/// </summary>
			public override void WritePacket( ReaL.Packet packet )
			{
				ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
				Write( packet, this );
			}

			public override void ReadPacket( ReaL.Packet packet )
			{
				Values arg = this;
				Read( packet, ref arg );
			}

		    public static void Write( ReaL.Packet packet, Values arg )
		    {
				ReaL.Protocol.Write( packet, arg.AutoIndex );
				ReaL.Protocol.Write( packet, arg.AOS_Code );
				ReaL.Protocol.Write( packet, arg.IOS_Code );
		    }

		    public static void Read( ReaL.Packet packet, ref Values arg )
		    {
				ReaL.Protocol.Read( packet, ref arg.AutoIndex );
				ReaL.Protocol.Read( packet, ref arg.AOS_Code );
				ReaL.Protocol.Read( packet, ref arg.IOS_Code );
		    }

	        /// <summary>
	        /// Init returns early once selfInstance is set, so repeated calls keep the first
	        /// factory. The stored instance is whatever registProtocolFactory returns, cast back to
	        /// Factory.
	        /// </summary>
	        public class Factory : ReaL.ProtocolFactory
	        {
		        public static Factory selfInstance = null;

			    public static void Init()
			    {
			        if( selfInstance != null ) return;
			        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_Publish", 7, new Factory() );
			    }

			    /// <summary>
			    /// Returns null until Init has been called.
			    /// </summary>
			    public static Factory Instance()
			    {
			        return selfInstance;
			    }

			    public override string repository_id()
		        {
		            return "TBL.WD_Publish.Achievements";
		        }

			    public override ReaL.Protocol Create()
			    {
			        return new Values();
			    }
	        }
		};

		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// Appends to list and sets map through the indexer. An item whose AutoIndex is already
		/// present replaces the map entry, while list keeps both.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add( item );
			map[ item.AutoIndex ] = item;
		}

		/// <summary>
		/// Reads the "Achievements" sheet for the given language. Data starts at row index 4.
		/// Column 0 holds the key and columns 2 and 3 the codes; column 1 is not read. Any failure,
		/// including a duplicate key, is rethrown with a spreadsheet position: rowCursor 4 is
		/// reported as row 5, and colCursor 2 as column 'C' through colCursor + 'A'.
		/// </summary>
		public static void ExcelLoad( string path, string language, string languageType )
		{
			// temp variables
			int rowCursor = (int)0;
			int colCursor = (int)0;

			ExcelImporter xls = new ExcelImporter( );
			try
			{
				xls.Open( path );
				string[,] ss = xls.GetSheet( "Achievements", language );
				list.Clear();

				for( rowCursor = 4; rowCursor < ss.GetLength( 0 ); ++rowCursor )
				{
					Values item = new Values();
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// sheet, and later rows are ignored.
					if(ss[rowCursor,0].ToUpper() == "EOF" || ss[rowCursor,0].Length==0)
					{
						break;
					}
					
					// A first cell starting with '#' marks a comment row, which is skipped without
					// being added.
					if(ss[rowCursor,0][0]=='#')
					{
						continue;
					}
						
				// Convert.ToInt32 throws FormatException on text such as "abc" and
				// OverflowException beyond the int range. Both land in the catch below.
				item.AutoIndex = System.Convert.ToInt32(ss[rowCursor,0]);
				colCursor++;
				item.AOS_Code = System.Convert.ToString(ss[rowCursor,2]);
				colCursor++;
				item.IOS_Code = System.Convert.ToString(ss[rowCursor,3]);
				colCursor++;

					// reject duplicate key
					foreach( Values i in list )
					{
						// Linear scan over the rows already added, so the check costs O(n²) over
						// the sheet. The thrown message is wrapped by the catch with the row.
						if( i.AutoIndex == item.AutoIndex )
						{
							throw new Exception( "Achievements.AutoIndex:"+i.AutoIndex.ToString()+") Duplicated!!" );
						}
					}
					Add( item );
				}
			}
			catch(Exception e)
			{
	            throw new Exception(" convert failure : excel(WD_Publish).sheet(Achievements) row:" + (rowCursor + 1).ToString() + " col:" + System.Convert.ToChar(colCursor + (int)'A') + "\n" + e.ToString());			
			}

			xls.Dispose();
		}

		public static void ReadString( Dictionary<string, string> map )
		{
            
		}

		/// <summary>
		/// Each record becomes one packet: the packet is cleared, filled by WritePacket, marked
		/// valid, and its used bytes are written. The output is a sequence of packets in list
		/// order. Nothing is written for an empty list.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach( Values item in list )
			{
				packet.clear();

				item.WritePacket( packet );

				packet.setValidPacket( true );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

	/// <summary>
	/// Follows the same pattern as Achievements, keyed by ShopIndex.
	/// </summary>
	public class SkuIAP
	{
		[System.SerializableAttribute()]	    
		public class Values : ReaL.Protocol
		{
			public int ShopIndex;
			public int Price;
			public string CashCode = string.Empty;
			
			public Values(){}

			public override ReaL.Protocol Create()
			{
				return new Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_Publish.SkuIAP";
			}

			public override void Init()
			{
				Init( this );
			}

			public static void Init( Values self )
			{
				self.ShopIndex = (int)0;
				self.CashCode = string.Empty;
				self.Price = (int)0;
			}
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}

			public void CopyFrom( Values arg )
			{
				ShopIndex = arg.ShopIndex;
				CashCode = arg.CashCode;
				Price = arg.Price;
			}

			public bool Compare( Values arg )
			{
				bool res = true;
				res &= ( ShopIndex == arg.ShopIndex );
				res &= ( CashCode == arg.CashCode );
				res &= ( Price == arg.Price );
				return res;
			}

			public override void WritePacket( ReaL.Packet packet )
			{
				ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
				Write( packet, this );
			}

			public override void ReadPacket( ReaL.Packet packet )
			{
				Values arg = this;
				Read( packet, ref arg );
			}

		    /// <summary>
		    /// The order here is ShopIndex, CashCode, Price, which differs from the declaration
		    /// order. Read follows this same order and must stay in step with it.
		    /// </summary>
		    public static void Write( ReaL.Packet packet, Values arg )
		    {
				ReaL.Protocol.Write( packet, arg.ShopIndex );
				ReaL.Protocol.Write( packet, arg.CashCode );
				ReaL.Protocol.Write( packet, arg.Price );
		    }

		    public static void Read( ReaL.Packet packet, ref Values arg )
		    {
				ReaL.Protocol.Read( packet, ref arg.ShopIndex );
				ReaL.Protocol.Read( packet, ref arg.CashCode );
				ReaL.Protocol.Read( packet, ref arg.Price );
		    }

	        public class Factory : ReaL.ProtocolFactory
	        {
		        public static Factory selfInstance = null;

			    public static void Init()
			    {
			        if( selfInstance != null ) return;
			        // Registers in the same "WD_Publish" group as Achievements, but with a
			        // different number.
			        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_Publish", 8, new Factory() );
			    }

			    public static Factory Instance()
			    {
			        return selfInstance;
			    }

			    public override string repository_id()
		        {
		            return "TBL.WD_Publish.SkuIAP";
		        }

			    public override ReaL.Protocol Create()
			    {
			        return new Values();
			    }
	        }
		};

		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		public static void Add(Values item)
		{
			list.Add( item );
			map[ item.ShopIndex ] = item;
		}

		/// <summary>
		/// Reads the "SkuIAP" sheet: column 0 is ShopIndex, column 2 is CashCode and column 3 is
		/// Price as an int; column 1 is not read. Handling of the start row, EOF and '#' rows, and
		/// error positions matches Achievements.ExcelLoad.
		/// </summary>
		public static void ExcelLoad( string path, string language, string languageType )
		{
			// temp variables
			int rowCursor = (int)0;
			int colCursor = (int)0;

			ExcelImporter xls = new ExcelImporter( );
			try
			{
				xls.Open( path );
				string[,] ss = xls.GetSheet( "SkuIAP", language );
				list.Clear();

				for( rowCursor = 4; rowCursor < ss.GetLength( 0 ); ++rowCursor )
				{
					Values item = new Values();
					if(ss[rowCursor,0].ToUpper() == "EOF" || ss[rowCursor,0].Length==0)
					{
						break;
					}
					
					if(ss[rowCursor,0][0]=='#')
					{
						continue;
					}
						
				item.ShopIndex = System.Convert.ToInt32(ss[rowCursor,0]);
				colCursor++;
				item.CashCode = System.Convert.ToString(ss[rowCursor,2]);
				colCursor++;
				// Price must be an integer string. For example, "1.99" fails in Convert.ToInt32
				// with FormatException and is reported through the catch with its row.
				item.Price = System.Convert.ToInt32(ss[rowCursor,3]);
				colCursor++;

					// reject duplicate key
					foreach( Values i in list )
					{
						// The thrown exception is caught below and rethrown with the sheet
						// position.
						if( i.ShopIndex == item.ShopIndex )
						{
							throw new Exception( "SkuIAP.ShopIndex:"+i.ShopIndex.ToString()+") Duplicated!!" );
						}
					}
					Add( item );
				}
			}
			catch(Exception e)
			{
	            throw new Exception(" convert failure : excel(WD_Publish).sheet(SkuIAP) row:" + (rowCursor + 1).ToString() + " col:" + System.Convert.ToChar(colCursor + (int)'A') + "\n" + e.ToString());			
			}

			xls.Dispose();
		}

		public static void ReadString( Dictionary<string, string> map )
		{
            
		}

		/// <summary>
		/// Writes the same per-record packet sequence as Achievements.WriteFile.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach( Values item in list )
			{
				packet.clear();

				item.WritePacket( packet );

				packet.setValidPacket( true );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
