/*
 * Sorts ListView items for a column by comparing their ImageIndex first and then the column's
 * subitem text as text, a byte size or a date/time, with parsing delegated to ourConverter.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PELRORIO
{
	public class ListViewComparer : IComparer 
	{
		private ListViewSortType type;
		private int col;
		
		public ListViewComparer(int col , ListViewSortType type)
		{
			this.col = col;
			this.type = type;
		}

		#region IComparer 멤버

		public int Compare(object x, object y)
		{
			if( !( x is ListViewItem ) && !( y is ListViewItem ) ) return 0;

			ListViewItem l1 =(ListViewItem) x;
			ListViewItem l2 =(ListViewItem) y;
			// An item with no subitem at this column counts as equal to the other item, so it
			// keeps no defined order.
			if( col+1 > l1.SubItems.Count || col+1 > l2.SubItems.Count ) return 0;

			// Image index wins before the text is looked at, so lower-indexed items always sort
			// ahead of higher ones whatever the column type.
			string strValue1 = l1.SubItems[col].Text;
			string strValue2 = l2.SubItems[col].Text;

			//폴더 이미지 보다 작을 경우
			if( l1.ImageIndex < l2.ImageIndex ) return -1;
			//폴더 이미지 보다 클 경우
			else if( l1.ImageIndex > l2.ImageIndex ) return 1;

			//사용자 타입
			switch( type )
			{
				case ListViewSortType.FileSizeType :
					// Size text such as "1,024KB" is stripped to 1024 before the numeric
					// comparison.
					long value1 = ourConverter.StringByteToLongByte(strValue1);
					long value2 = ourConverter.StringByteToLongByte(strValue2);
					if( value1 < value2 ) return -1;
					else if( value1 > value2 ) return 1;
					else return 0;
				case ListViewSortType.DateTimeType :
					return DateTime.Compare( ourConverter.StringToDateTime(strValue1) , ourConverter.StringToDateTime(strValue2) );
				// Any other sort type falls back to an ordinal-insensitive culture string
				// comparison of the raw text.
				default: //txt
					return string.Compare(strValue1, strValue2);
			}
		}

		#endregion

		public int ColumnIndex  { get { return col; } }				//리스트뷰 컬럼 순위
		public ListViewSortType SortType    { get { return type; } }		//정렬 타입
	}
}
