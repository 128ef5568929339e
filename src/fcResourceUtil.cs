/*
 * Reads a language from the three-letter suffix of a file name and guesses the text encoding of a
 * raw byte buffer. GetLanguageType fills a static name-to-value table from the language enum on
 * first use, then matches the suffix against it. GetEncodingType first tries a UTF-8 structure
 * scan and only then checks byte-order marks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;

using System.Linq;
using System.Text;

public class fcResourceUtil
{
	/// <summary>
	/// Filled once, on first use. Each enum name is paired with its index cast to the enum, so the
	/// pairing holds only while the enum's values run 0, 1, 2 in declaration order.
	/// </summary>
	static List<KeyValuePair<string, fcE_LANGUAGE_TYPE>> s_listLanguage = new List<KeyValuePair<string, fcE_LANGUAGE_TYPE>>();
	static public fcE_LANGUAGE_TYPE GetLanguageType(string strFileName)
	{
		if (s_listLanguage.Count == 0)
		{
			string[] data = Enum.GetNames(typeof(fcE_LANGUAGE_TYPE));
			for (int i = 0; i < data.Length; i++)
			{
				s_listLanguage.Add(new KeyValuePair<string, fcE_LANGUAGE_TYPE>(data[i], (fcE_LANGUAGE_TYPE)i));
			}
		}

		
		fcE_LANGUAGE_TYPE eType = fcE_LANGUAGE_TYPE.ENG;
		
		string strObjOfFilePath = Path.GetFileName(strFileName);
		int indexStartLanguageType = strObjOfFilePath.LastIndexOf("_");
		int	indexStartExtension = strObjOfFilePath.LastIndexOf(".");
		
		// For "Menu_ENG.prefab", '_' is at 4 and '.' at 8, so 8 - 4 - 1 = 3 and "ENG" is read. A
		// two- or four-letter code, or a name lacking either mark, keeps ENG.
		int language_length = indexStartExtension - indexStartLanguageType - 1;
		
		if (indexStartLanguageType != -1 && indexStartExtension != -1 && language_length == 3)
		{
			string strLanguageType = strObjOfFilePath.Substring(indexStartLanguageType + 1, 3);

			// 대소문자 관계 없이 체크 하기 위해서 (전부 대문자로 저장하고 있는데 혹시 배포물이 전체 소문자일 경우 안 읽을수도 있어서)
			IEnumerable<KeyValuePair<string, fcE_LANGUAGE_TYPE>> listAdd = s_listLanguage.Where(dataInfo => string.Compare(dataInfo.Key, strLanguageType, StringComparison.CurrentCultureIgnoreCase) == 0);
			if (listAdd.Count() > 0)
			{
				eType = listAdd.ElementAt(0).Value;
			}
		}
		
		return eType;
	}

	static public Encoding GetEncodingType(byte[] btData)
	{
		// UTF-8 wins whenever the whole buffer scans as valid UTF-8, pure ASCII included, so the
		// byte-order-mark tests only decide for other data. The first three bytes are indexed
		// directly, so the buffer needs at least three bytes.
		Encoding encodingType = Encoding.Default;
		
		// BOM Check

		if (_IsUTF8Bytes(btData) || 
			(btData[0] == 0xef && btData[1] == 0xbb && btData[2] == 0xbf))
			// UTF-8에서 정상적인 한글이지만 Encoding.Default(한글이 6글자가 나옴)로 갈 경우가 있다. << 그럴때는 _IsUTF8Bytes()로 GetEncoding이 UTF8 인지 알아내지 모지리
		{
			encodingType = Encoding.UTF8;
		}
		else if (btData[0] == 0xfe && btData[1] == 0xff && btData[2] == 0x00
		)
		{
			encodingType = Encoding.BigEndianUnicode;
		}
		else if (btData[0] == 0xff && btData[1] == 0xfe)
		{
			encodingType = Encoding.Unicode;
		}
		
		return encodingType;
	}
	
	/// <summary>
	/// Tracks how many bytes the current sequence holds: a lead byte's leading one-bits give its
	/// length (0xE0 gives 3), and each following byte must match 10xxxxxx and counts down to 1.
	/// 0xFF counts 8 and 0xFE counts 7, both above 6, so UTF-16 marks fail here.
	/// </summary>
	static private bool _IsUTF8Bytes(byte[] btData)
	{
		int iBytesCount = 1;
		
		for (int i = 0; i < btData.Length; ++i)
		{
			byte btBufferData = btData[i];
			
			if (iBytesCount == 1)
			{
				if (btBufferData >= 0x80)
				{
					while ((((btBufferData <<= 1) & 0x80) != 0))
					{
						++iBytesCount;
					}
					
					if (iBytesCount == 1 || iBytesCount > 6)
					{
						return false;
					}
				}
			}
			else
			{
				if ((btBufferData & 0xc0) != 0x80)
				{
					return false;
				}
				
				--iBytesCount;
			}
		}
		
		// A buffer that ends in the middle of a sequence returns false.
		if (iBytesCount > 1)
		{
			return false;
		}

		return true;
	}
}
