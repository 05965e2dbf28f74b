/*
 * Holds one row of the Wheel table. ReadRow fills the fields from a DataStreamReader, using the
 * column map built from GetFieldHeadIndex to turn each column into a field number. The getters
 * then hand the values out as plain ints and strings.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// One Wheel slot: the reward type (1 coins, 2 medals, 3 diamonds), its amount, icon, the
	/// handler that pays it and its weight in the draw.
	/// </summary>
	public class TDWheel
	{
		/// <summary>
		/// The int fields are kept as EInt and cast to and from int on each read and get.
		/// </summary>
		private EInt m_ID = (EInt)0;
		private EInt m_RewardType = (EInt)0;
		private string m_Amount;
		private string m_DesIcon;
		private string m_HandlerName;
		private EInt m_Weight = (EInt)0;

		public TDWheel()
		{
		}

		public void Reset()
		{
		}

		public int id { get { return (int)m_ID; } }
		public int rewardType { get { return (int)m_RewardType; } }
		public string amount { get { return m_Amount; } }
		public string desIcon { get { return m_DesIcon; } }
		public string handlerName { get { return m_HandlerName; } }
		public int weight { get { return (int)m_Weight; } }

		public void ReadRow (DataStreamReader dataR,int[] filedIndex)
		{
			int filedIndexTmp=0;
			while(true)
			{
				// Gives the next column's position on the row, or -1 at the row's end; filedIndex
				// turns that position into one of this class's field numbers.
				filedIndexTmp=dataR.MoreFieldOnRow();
				if(-1 == filedIndexTmp)
				{
					break;
				}
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1:
						m_RewardType = (EInt)dataR.ReadInt();
						break;
					case 2:
						m_Amount = dataR.ReadString();
						break;
					case 3:
						m_DesIcon = dataR.ReadString();
						break;
					case 4:
						m_HandlerName = dataR.ReadString();
						break;
					case 5:
						m_Weight = (EInt)dataR.ReadInt();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		/// <summary>
		/// The names must match the table's column headers, and the numbers must match the cases in
		/// ReadRow; a mismatch leaves that field at its default.
		/// </summary>
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(6);
			indexMap.Add("ID",0);
			indexMap.Add("RewardType",1);
			indexMap.Add("Amount",2);
			indexMap.Add("DesIcon",3);
			indexMap.Add("HandlerName",4);
			indexMap.Add("Weight",5);
			return indexMap;
		}
	}
}
