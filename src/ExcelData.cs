/*
 * Holds a table of strings as rows of column lists, and collects one column from every row, in row
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エクセルデータ
/// </summary>
public class ExcelData : ScriptableObject
{
	public List<RowData> RowDataList = new List<RowData>();

	[Serializable]
	public class RowData
	{
		public List<string> DataList = new List<string>();
	}

	/// <summary>
	/// 各行の列のデータリストを取得
	/// </summary>
	public List<string> GetColumnDataList(int columnNo)
	{
		var dataList = new List<string>();
		foreach(var rowData in RowDataList) {
			// Each row needs more than columnNo entries, or this indexing throws.
			dataList.Add(rowData.DataList[columnNo]);
		}

		return dataList;
	}
}
