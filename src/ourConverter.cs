/*
 * Static helpers that parse month names, date strings and size strings for list sorting, and build
 * Oracle To_Date expressions from dates or date text. Each method stands alone and none of them
 * keeps any state.
 */
using System;

namespace PELRORIO
{
	public class ourConverter
	{
		public ourConverter()
		{

		}

		#region 날짜 문자열 변환 관련
		/// <summary>
		/// Strings of one or two characters are parsed as numbers; longer ones are matched on their
		/// first three letters in lower case, so "September" gives "sep" and 9, and an unknown name
		/// gives 0.
		/// </summary>
		public static int MonthStringToInt(string str)
		{
			//숫자로 되어 있을 경우
			if( str.Length <= 2 ) return int.Parse(str);
			
			if( str.Length >= 3 ) str = str.ToLower().Substring(0,3);
			switch ( str )
			{
				case "jan" :
					return 1;
				case "feb" :
					return 2;
				case "mar" :
					return 3;
				case "apr" :
					return 4;
				case "may" :
					return 5;
				case "jun" :
					return 6;
				case "jul" :
					return 7;
				case "aug" :
					return 8;
				case "sep" :
					return 9;
				case "oct" :
					return 10;
				case "nov" :
					return 11;
				case "dec" :
					return 12;
			}
			return 0;
		}

		/// <summary>
		/// 문자열을 날짜로 변환
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static DateTime StringToDateTime(string str)
		{
			// Expects the first space-separated token as year-month-day with dashes. The time
			// comes from the second token, or from the third token when there are three, which
			// skips the middle one.
			string[] strTime, strDate, strTemp = null;
			
			strTime = str.Split(' ');
			strDate = strTime[0].Split('-');

			// 시, 분
			if( strTime.Length == 2 ) strTemp = strTime[1].Split(':');
			// 시, 분, 초,
			else if( strTime.Length == 3 ) strTemp = strTime[2].Split(':');
			
			if( strTemp == null ) return new DateTime( int.Parse( strDate[0] ) , int.Parse( strDate[1] ) ,int.Parse( strDate[2] ) );
			else
			{
				if( strTemp.Length == 2 )
				{
					// An hour of "24" becomes 0 on the same day, because DateTime rejects 24.
					if( strTemp[0] == "24" ) strTemp[0] = "0";
					return new DateTime( int.Parse( strDate[0] ) , int.Parse( strDate[1] ) , int.Parse( strDate[2] ) , int.Parse( strTemp[0] ) , int.Parse( strTemp[1] ) , 0 );
				}
				if( strTemp[0] == "24" ) strTemp[0] = "0";
				return new DateTime( int.Parse( strDate[0] ) , int.Parse( strDate[1] ) , int.Parse( strDate[2] ) , int.Parse( strTemp[0] ) , int.Parse( strTemp[1] ) , int.Parse( strTemp[2] ) );
			}
		}

		/// <summary>
		/// 날짜 타입으로 오라클 날짜 문자열 생성
		/// </summary>
		/// <param name="date"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static string StringToOracleDateString(DateTime date, int type)
		{
			// Formats the date to match the chosen mask and passes it to the string overload; a
			// type other than 0 or 1 yields "".
			switch( type )
			{
				case 0 : //DateType.ShortType :
					return StringToOracleDateString(date.ToString("yyyy-MM-dd"), type);
				case 1 : //DateType.LongType :
					return StringToOracleDateString(date.ToString("yyyy-MM-dd HH:mm:ss"), type);
			}
			return "";
		}

		/// <summary>
		/// 오라클 문자열에서 날짜 포멧유형 변경
		/// </summary>
		/// <param name="strDate"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static string StringToOracleDateString(string strDate, int type)
		{
			// Single quotes are doubled so the text cannot close the SQL string literal early;
			// null is treated as "".
			string strSafeDate = ( strDate ?? "" ).Replace("'", "''");
			switch( type )
			{
				case 0 : //DateType.ShortType :
					return "To_Date('" + strSafeDate + "', 'YYYY-MM-DD')";
				case 1 : //DateType.LongType :
					return "To_Date('" + strSafeDate + "', 'YYYY-MM-DD HH24:MI:SS')";
			}
			return "";
		}
		#endregion

		#region 용량 변환 관련

		/// <summary>
		/// KB문자열 --> Byte Long 변환
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static long StringByteToLongByte(string str)
		{
			// Empty text counts as zero bytes; "KB", then "B" and commas are removed, and what
			// remains is parsed.
			if (str == "") return 0;
			return long.Parse(str.Replace("KB","").Replace("B","").Replace(",",""));
		}

		/// <summary>
		/// Byte Long --> KB문자열 변환
		/// </summary>
		/// <param name="nDownSize"></param>
		/// <returns></returns>
		public static string LongByteToStringByte( long nDownSize , bool IsMinKB )
		{
			double dbSize = 0;
			string strBySize = "";
			string ReturnValue = "";

			// Units switch at 1024 bytes to KB, to MB once whole MiB exceed 1000, and to GB once
			// whole GiB exceed 1000; 2048 bytes gives "2KB".
			if( nDownSize/1024 >= 1 )
			{
				dbSize = (nDownSize/1024d);
				strBySize = "KB";

				if( nDownSize/1024/1024 > 1000 ) 
				{
					dbSize = nDownSize/1024/1024d;
					strBySize = "MB";

					if( nDownSize/1024/1024/1024 > 1000 ) 
					{
						dbSize = nDownSize/1024/1024/1024d;
						strBySize = "GB";
					}					
				}
				// The format has no decimals, so the size is rounded to a whole number with group
				// separators.
				ReturnValue = dbSize.ToString("###,###,###") + strBySize;
			}
			else if( nDownSize == 0 ) ReturnValue = "0KB";
			else
			{
				// With IsMinKB, any size from 1 to 1023 bytes is shown as "1KB" rather than in
				// bytes.
				if( IsMinKB ) ReturnValue = "1KB"; 
				else
				{
					dbSize = nDownSize;
					strBySize = "B";
					ReturnValue = dbSize.ToString("###,###,###") + strBySize;
				}
			}			
			return ReturnValue;
		}

		#endregion 
	}
}
