/*
 * Loads tabular game data into memory, either from a binary file holding many sheets or from a
 * tab-separated text file that becomes one sheet named after the file. A sheet is a set of named,
 * typed columns, and each column maps a row key to a boxed cell value. fcDataSheet.Begin collects
 * the row keys, each Next call makes the next key current, and GetData reads that row's cell by
 * column name. Separate routines read plain text lists into a dictionary keyed by hash codes or
 * into a list of lines. Each load that gets non-empty input first clears the sheets already held.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// One cell: the key of the row it belongs to and its value, boxed as int, float, bool or string
/// according to the column type.
/// </summary>
public class fcDataElement
{
    public int m_Key = 0;              // 데이터 키
    public System.Object m_Data = new System.Object();      // 데이터
}

/// <summary>
/// One named column with a single type; its cells are indexed by row key, so a row with no cell in
/// this column has no entry here.
/// </summary>
public class fcDataColum
{
    public fcE_DATA_TYPE m_DataType;
    public string m_strName;

    // Key : 데이터 키 값
    // Value : 데이터
    public Dictionary<int, fcDataElement> m_DataList = new Dictionary<int, fcDataElement>();

    /// <summary>
    /// Returns null when no cell exists for the key.
    /// </summary>
    public fcDataElement GetData( int key )
    {
        fcDataElement dataElement;

        if ( m_DataList.TryGetValue( key , out dataElement ) == true )
        {
            return dataElement;
        }

        return null;
    }

    /// <summary>
    /// The first element added for a key is kept; later ones with the same key are dropped instead
    /// of throwing as Dictionary.Add would.
    /// </summary>
    public void AddData( fcDataElement data )
    {
        fcDataElement dataElement = GetData( data.m_Key );
        if ( dataElement == null )
        {
            m_DataList.Add( data.m_Key , data );
        }
    }
}

/// <summary>
/// Holds columns by name plus a row cursor: _iDataKey is the row key used by every GetData call,
/// and _key_list with _iDataIndex drive the iteration that Begin sets up.
/// </summary>
public class fcDataSheet
{
    public string m_strName;
    /// <summary>
    /// Row count taken from the first column in Begin; it stays 0 until Begin runs.
    /// </summary>
    private int _iDataCount = 0;
    private int _iDataKey = 0;      // 행의 Key 값
    private Dictionary<string, fcDataColum> m_ColumList = new Dictionary<string, fcDataColum>();
    private int _iDataIndex = -1;
    private List<int> _key_list = new List<int>();

    #region Contructor, Destructor
    public fcDataSheet()
    {
    }
    #endregion

    #region Function - Key
    /// <summary>
    /// Write-only, so a caller can jump straight to a known row key without iterating.
    /// </summary>
    public int p_iDataKey
    {
        set
        {
            _iDataKey = value;
        }
    }

    public int p_data_count
    {
        get
        {
            return _iDataCount;
        }
    }
    #endregion

    # region Function - Next
    /// <summary>
    /// Only the first column in the dictionary's enumeration order supplies the keys and count, so
    /// rows with no cell in that column are never visited. If that column is empty, the count is 0
    /// and Next returns false at once.
    /// </summary>
    public void Begin()
    {
        _key_list.Clear();

        foreach (var colum in m_ColumList.Values)
        {
            foreach (var column_data in colum.m_DataList.Values)
            {
                _key_list.Add(column_data.m_Key);
            }

            _iDataCount = colum.m_DataList.Count;
            break;
        }

        _iDataIndex = 0;
    }

    /// <summary>
    /// With keys [5, 9], the first call makes 5 current, the second makes 9 current, and the third
    /// returns false and leaves 9 current.
    /// </summary>
    public bool Next()
    {
        if (_iDataIndex >= _iDataCount)
        {
            return false;
        }

        _iDataKey = _key_list[_iDataIndex++];
        return true;
    }
    #endregion

    #region Function - Colum List
    public fcDataColum GetColum(string colum_name)
    {
        fcDataColum dataColum;

        if (m_ColumList.TryGetValue(colum_name, out dataColum) == true)
        {
            return dataColum;
        }

        return null;
    }

    /// <summary>
    /// Duplicate column names keep the first column added.
    /// </summary>
    public void AddColum(fcDataColum colum)
    {
        fcDataColum dataColum = GetColum(colum.m_strName);
        if (dataColum == null)
        {
            m_ColumList.Add(colum.m_strName, colum);
        }
    }
    #endregion

    # region Function - Data
    /// <summary>
    /// Returns false when the column is missing, when bTrans does not match whether the column is
    /// STRINGTRANS, when the current row has no cell, or when the cast fails. A translatable column
    /// is the exception: a missing cell there yields an empty string and true.
    /// </summary>
    public bool GetData<T>(string strName, ref T dataValue, bool bTrans = false)
    {
        fcDataColum dataColum = GetColum(strName);

        if (dataColum == null)
        {
            return false;
        }

        if (bTrans == true)
        {
            if (dataColum.m_DataType != fcE_DATA_TYPE.STRINGTRANS)
            {
                return false;
            }
        }
        else
        {
            if (dataColum.m_DataType == fcE_DATA_TYPE.STRINGTRANS)
            {
                return false;
            }
        }

        fcDataElement dataElement = dataColum.GetData(_iDataKey);
        if (dataElement == null)
        {
            if (bTrans == true)
            {
                object str = string.Empty;
                dataValue = (T)str;
                return true;
            }
            return false;
        }

        // For value types the cast unboxes, so T must match the stored type exactly. A FLOAT cell
        // read as int throws, is caught, and returns false with dataValue unchanged.
        System.Object strData = dataElement.m_Data;

        try
        {
            dataValue = (T)strData;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
    #endregion
}

/// <summary>
/// _DataList maps sheet names to sheets; only the binary loader sets _iDataVersion.
/// </summary>
public class fcDataLoader
{
    private int _iDataVersion = 0;
    private Dictionary<string, fcDataSheet> _DataList = new Dictionary<string, fcDataSheet>();

    #region Constructor, Destructor
    public fcDataLoader()
    {
    }
    #endregion //Constructor, Destructor

    #region Function - Data Version
    public int p_iDataVersion
    {
        get
        {
            return this._iDataVersion;
        }
    }
    #endregion

    #region Function - Clear, Load, Save
    public void Clear()
    {
        _DataList.Clear();
    }

    /// <summary>
    /// Reads in this order: int version, int sheet count, then for each sheet a name, an int column
    /// count, and for each column a name, an int type and an int cell count. Each cell is an int
    /// key followed by a value whose encoding depends on the column type.
    /// </summary>
    public bool LoadBinary(string strFileName, ref float load_progress, float rate_value = 1.0f)
    {
        byte[] loadBytes = fcSingleton<fcResourceManager>.Instance.LoadBytes(strFileName);

        if (loadBytes == null || loadBytes.Length == 0)
        {
            return false;
        }

        // Clearing only after bytes are confirmed means a missing or empty file keeps the
        // previously loaded data.
        Clear();

        MemoryStream readStream = new MemoryStream(loadBytes);
        BinaryReader reader = new BinaryReader(readStream);

        try
        {
            {
                _iDataVersion = reader.ReadInt32();

                // 데이터 시트 개수만큼 반복
                int sheetCount = reader.ReadInt32();
                for (int i = 0; i < sheetCount; i++)
                {
                    fcDataSheet dataSheet = new fcDataSheet();

                    {
                        dataSheet.m_strName = fcUtil.ReadString(reader, true);

                        // 컬럼 개수만큼 반복
                        int colCount = reader.ReadInt32();
                        for (int j = 0; j < colCount; j++)
                        {
                            fcDataColum dataColum = new fcDataColum();

                            {
                                dataColum.m_strName = fcUtil.ReadString(reader, true);
                                dataColum.m_DataType = (fcE_DATA_TYPE)reader.ReadInt32();

                                // 행 키 개수만큼 반복
                                int colKeyCount = reader.ReadInt32();
                                for (int k = 0; k < colKeyCount; k++)
                                {
                                    fcDataElement dataElement = new fcDataElement();

                                    dataElement.m_Key = reader.ReadInt32();

                                    // 데이터 저장
                                    switch (dataColum.m_DataType)
                                    {
                                        case fcE_DATA_TYPE.INT: dataElement.m_Data = reader.ReadInt32(); break;
                                        case fcE_DATA_TYPE.STRING: dataElement.m_Data = fcUtil.ReadString(reader, true); break;
                                        case fcE_DATA_TYPE.FLOAT: dataElement.m_Data = reader.ReadSingle(); break;
                                        case fcE_DATA_TYPE.BOOL: dataElement.m_Data = reader.ReadBoolean(); break;
                                        case fcE_DATA_TYPE.STRINGTRANS: dataElement.m_Data = fcUtil.ReadString(reader, true); break;
                                    }

                                    dataColum.AddData(dataElement);
                                }
                            }

                            dataSheet.AddColum(dataColum);
                        }
                    }

                    _DataList.Add(dataSheet.m_strName, dataSheet);
                    // Progress grows by rate_value spread across the sheets: with rate_value 1 and
                    // 4 sheets, each sheet adds 0.25.
                    load_progress += rate_value / (float)sheetCount;
                }
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Empty text returns false without clearing; otherwise true is returned once parsing finishes.
    /// </summary>
    public bool LoadText(string strFileName)
    {
        string strLoadText = fcSingleton<fcResourceManager>.Instance.LoadText(strFileName);

        if (strLoadText.Length == 0)
        {
            return false;
        }

        LoadText_String(strFileName, strLoadText);

        return true;
    }

    /// <summary>
    /// The first non-empty line gives column names, the second their types, and every later line is
    /// a data row. Columns typed none, or with an unrecognised type name, are removed only after
    /// all rows are read.
    /// </summary>
    public void LoadText_String(string file_name, string strLoadText)
    {
        Clear();

        StringReader reader = new StringReader(strLoadText);

        int index = 0;
        int keyIndex = 0;
        string line = string.Empty;

        // 파일을 읽기 위해 하나의 라인 구하기
        List<string> m_strColumNameList = new List<string>();
        List<fcDataColum> m_ColumList = new List<fcDataColum>();
        List<fcDataColum> m_DeleteColumList = new List<fcDataColum>();

        fcDataSheet newDataSheet = new fcDataSheet();
        newDataSheet.m_strName = file_name;

        while ((line = reader.ReadLine()) != null)
        {
            if (line.Length <= 0)
            {
                continue;
            }

            m_strColumNameList.Clear();
            // Each line is split on tabs into cells, which reuse this list.
            string_Expension.ReadSubStringByTab(line, ref m_strColumNameList);

            if (index == 0) // 컬럼 이름 초기화
            {
                foreach (var strColumName in m_strColumNameList)
                {
                    fcDataColum dataColum = new fcDataColum();
                    dataColum.m_strName = strColumName;
                    m_ColumList.Add(dataColum);
                }
            }
            else if (index == 1) // 컬럼 타입 초기화
            {
                int listIndex = 0;
                foreach (var columeType in m_strColumNameList)
                {
                    columeType.Trim();

                    // A type cell is matched to a column by its position in the header.
                    m_ColumList[listIndex].m_DataType = GetDataType(columeType);

                    // 주석 처리된 컬럼은 지운다
                    if (m_ColumList[listIndex].m_DataType == fcE_DATA_TYPE.NONE)
                    {
                        m_DeleteColumList.Add(m_ColumList[listIndex]);
                    }

                    listIndex++;
                }
            }
            else // 데이터 읽기
            {
                int currListIndex = 0;
                // The key comes from the int column named "Key", found before any cell is stored;
                // without one, the data row's position is used.
                int iKey = keyIndex;
                for (int c = 0; c < m_ColumList.Count && c < m_strColumNameList.Count; c++)
                {
                    if (m_ColumList[c].m_strName == "Key" && m_ColumList[c].m_DataType == fcE_DATA_TYPE.INT)
                    {
                        iKey = System.Convert.ToInt32(m_strColumNameList[c]);
                        break;
                    }
                }

                // Cells are matched to columns by position; a row shorter than the header leaves
                // the remaining columns without a cell for this key.
                foreach (var columeData in m_strColumNameList)
                {
                    fcDataColum dataColumDest = m_ColumList[currListIndex];

                    if (dataColumDest.m_DataType != fcE_DATA_TYPE.NONE)
                    {
                        fcDataElement dataElement = new fcDataElement();

                        // 데이터 저장
                        switch (dataColumDest.m_DataType)
                        {
                            case fcE_DATA_TYPE.INT:
                                {
                                    dataElement.m_Data = System.Convert.ToInt32(columeData);

                                    // 키 컬럼 찾기
                                    if (dataColumDest.m_strName == "Key")
                                    {
                                        iKey = (int)dataElement.m_Data;
                                    }
                                }
                                break;
                            case fcE_DATA_TYPE.STRING: dataElement.m_Data = columeData; break;
                            case fcE_DATA_TYPE.FLOAT: dataElement.m_Data = System.Convert.ToSingle(columeData); break;
                            case fcE_DATA_TYPE.BOOL: dataElement.m_Data = System.Convert.ToBoolean(columeData); break;
                            case fcE_DATA_TYPE.STRINGTRANS: dataElement.m_Data = columeData; break;
                        }

                        dataElement.m_Key = iKey;
                        // Keys must be unique within a column: Dictionary.Add throws on a repeated
                        // key instead of skipping it as AddData does.
                        dataColumDest.m_DataList.Add(iKey, dataElement);
                    }
                    currListIndex++;
                }
                // keyIndex counts only data rows, so without a Key column the first data row gets
                // key 0, the next 1, and so on.
                keyIndex++;
            }
            index++;
        }

        // Dropped columns are removed only now so that the positions used while reading still
        // match the header.
        foreach (var deleteColum in m_DeleteColumList)
        {
            m_ColumList.Remove(deleteColum);
        }

        foreach (var colum in m_ColumList)
        {
            newDataSheet.AddColum(colum);
        }

        // The sheet is stored under the file name passed in, which is the name FindSheet needs.
        _DataList.Add(newDataSheet.m_strName, newDataSheet);
        reader.Close();
    }
    #endregion //Function - Clear, Load, Save

    #region Function - Load Text List
    /// <summary>
    /// Each non-comment line becomes one entry: the text before the first tab is the key, and the
    /// rest, with tabs removed, is the value.
    /// </summary>
    public bool LoadTextList(string strFileName, ref Dictionary<int, string> stringList, ref string strError)
    {
        string strLoadText = fcSingleton<fcResourceManager>.Instance.LoadText(strFileName);

        if (strLoadText.Length == 0)
        {
            return false;
        }

        return LoadText_String(strLoadText, ref stringList, strFileName, ref strError);
    }

    /// <summary>
    /// Wraps the list loader and adds error text; that loader fails only on empty text.
    /// </summary>
    public bool LoadTextList(string strFileName, ref List<string> stringList, ref string strError)
    {
        if (!LoadTextList(strFileName, ref stringList))
        {
            strError = "Error LoadText : " + strFileName;
            return false;
        }

        return true;
    }

    public bool LoadText_String(string strText, ref Dictionary<int, string> stringList, string strFileName, ref string strError)
    {
        Clear();

        stringList.Clear();

        StringReader reader = new StringReader(strText);
        string line, key;

        int index = 0;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.Length <= 0)
            {
                continue;
            }

            // 주석 처리된 텍스트는 스킵
            index = line.IndexOf(";");
            if (index == 0)
            {
                continue;
            }

            index = line.IndexOf("\t");
            if (index == -1)
            {
                strError = "Error LoadText(Not found Tab!) : " + strFileName + "(" + line + ")";
                return false;
            }

            key = line.Substring(0, index);
            line = line.Substring(index);
            // All tabs are removed from the remainder, so the line "a\tb\tc" gives key "a" and
            // value "bc".
            line = line.Replace("\t", string.Empty);

            // Entries are keyed by the key text's GetHashCode, so lookups must hash the same way;
            // two different keys with equal hashes are reported as duplicates.
            if (stringList.ContainsKey(key.GetHashCode()))
            {
                strError = "Error Duplicate key : " + strFileName + "(" + line + ")";
                return false;
            }
            stringList.Add(key.GetHashCode(), line);
        }

        reader.Close();
        return true;
    }

    public bool LoadTextList(string strFileName, ref List<string> stringList)
    {
        string strLoadText = fcSingleton<fcResourceManager>.Instance.LoadText(strFileName);

        if (strLoadText.Length == 0)
        {
            return false;
        }

        return LoadTextList_String(strLoadText, ref stringList, strFileName);
    }

    /// <summary>
    /// Keeps, in file order, each non-empty line that doesn't start with ';' or a tab; the text is
    /// the whole line.
    /// </summary>
    public bool LoadTextList_String(string strText, ref List<string> stringList, string strFileName)
    {
        Clear();

        stringList.Clear();

        StringReader reader = new StringReader(strText);
        string line = string.Empty;

        int index = 0;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.Length <= 0)
            {
                continue;
            }

            // 주석 처리된 텍스트는 스킵
            index = line.IndexOf(";");
            if (index == 0)
            {
                continue;
            }

            index = line.IndexOf("\t");
            if (index == 0)
            {
                continue;
            }

            index = line.IndexOf("\\n");
            if (index != 0)
            {
                line = line.Replace("\\n", "\n");
            }

            stringList.Add(line);
        }

        reader.Close();
        return true;
    }
    #endregion //Function - Load Text List

    #region Function - GetDataType
    /// <summary>
    /// Matching is exact and case-sensitive, so "Int" or "double" maps to NONE and that column is
    /// dropped.
    /// </summary>
    private fcE_DATA_TYPE GetDataType(string strType)
    {
        if (strType == "int")
        {
            return fcE_DATA_TYPE.INT;
        }
        else if (strType == "string")
        {
            return fcE_DATA_TYPE.STRING;
        }
        else if (strType == "float")
        {
            return fcE_DATA_TYPE.FLOAT;
        }
        else if (strType == "bool")
        {
            return fcE_DATA_TYPE.BOOL;
        }
        else if (strType == "none")
        {
            return fcE_DATA_TYPE.NONE;
        }
        else if (strType == "stringTrans")
        {
            return fcE_DATA_TYPE.STRINGTRANS;
        }

        return fcE_DATA_TYPE.NONE;
    }
    #endregion //Function - GetDataType

    #region Function - DataSheet
    /// <summary>
    /// Returns null when no sheet has that name; text loads name their sheet after the file.
    /// </summary>
    public fcDataSheet FindSheet(string strName)
    {
        fcDataSheet dataSheet;

        if (_DataList.TryGetValue(strName, out dataSheet) == true)
        {
            return dataSheet;
        }

        return null;
    }

    /// <summary>
    /// A sheet whose name is already present is ignored, and the existing one is kept.
    /// </summary>
    public void AddDataSheet(fcDataSheet dataSheet)
    {
        if (FindSheet(dataSheet.m_strName) == null)
        {
            _DataList.Add(dataSheet.m_strName, dataSheet);
        }
    }
    #endregion
}
