/*
 * Maps between platform languages, language names, flag icon names and the game's
 * fcE_LANGUAGE_TYPE, falling back to ENG when a language is unknown. LANGUAGE_TYPE holds a shared
 * language setting that starts as CHN.
 */
using System;
using UnityEngine;

public class minoNiaerviceType
{
	/// <summary>
	/// Public, mutable and static, so any code can change the language every later reader sees.
	/// </summary>
	public static fcE_LANGUAGE_TYPE LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.CHN;

	/// <summary>
	/// All three Chinese system languages collapse to CHN, so TWN is never produced here; unlisted
	/// languages become ENG.
	/// </summary>
	public static fcE_LANGUAGE_TYPE ConvertToGameLanguage(SystemLanguage system_language)
	{
		switch (system_language)
		{
		case SystemLanguage.Korean:
			return fcE_LANGUAGE_TYPE.KOR;
		case SystemLanguage.Japanese:
			return fcE_LANGUAGE_TYPE.JPN;
		case SystemLanguage.ChineseSimplified:
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseTraditional:
			return fcE_LANGUAGE_TYPE.CHN;
		case SystemLanguage.German:
			return fcE_LANGUAGE_TYPE.DEU;
		case SystemLanguage.Spanish:
			return fcE_LANGUAGE_TYPE.ESP;
		case SystemLanguage.French:
			return fcE_LANGUAGE_TYPE.FRA;
		case SystemLanguage.Italian:
			return fcE_LANGUAGE_TYPE.ITA;
		case SystemLanguage.Russian:
			return fcE_LANGUAGE_TYPE.RUS;
		case SystemLanguage.Swedish:
			return fcE_LANGUAGE_TYPE.SWE;
		case SystemLanguage.Turkish:
			return fcE_LANGUAGE_TYPE.TUR;
		case SystemLanguage.Indonesian:
			return fcE_LANGUAGE_TYPE.IDN;
		case SystemLanguage.Portuguese:
			return fcE_LANGUAGE_TYPE.PRT;
		case SystemLanguage.Thai:
			return fcE_LANGUAGE_TYPE.THA;
		default:
			return fcE_LANGUAGE_TYPE.ENG;
		}
	}

	/// <summary>
	/// Matches exactly, case-sensitive, against every declared member name; unknown text, including
	/// null, yields ENG.
	/// </summary>
	public static fcE_LANGUAGE_TYPE GetLanguageType(string langeuage)
	{
		Array values = Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
		for (int i = 0; i < values.Length; i++)
		{
			fcE_LANGUAGE_TYPE languageType = (fcE_LANGUAGE_TYPE)values.GetValue(i);
			if (langeuage == languageType.ToString())
			{
				return languageType;
			}
		}
		return fcE_LANGUAGE_TYPE.ENG;
	}

	/// <summary>
	/// Returns a two-letter flag code; PRT uses "BR", and a member without a case gives an empty
	/// string.
	/// </summary>
	public static string GetFlagIconName(fcE_LANGUAGE_TYPE language)
	{
		string result = string.Empty;
		switch (language)
		{
		case fcE_LANGUAGE_TYPE.ENG:
			result = "US";
			break;
		case fcE_LANGUAGE_TYPE.KOR:
			result = "KR";
			break;
		case fcE_LANGUAGE_TYPE.JPN:
			result = "JP";
			break;
		case fcE_LANGUAGE_TYPE.CHN:
			result = "CN";
			break;
		case fcE_LANGUAGE_TYPE.TWN:
			result = "TW";
			break;
		case fcE_LANGUAGE_TYPE.DEU:
			result = "DE";
			break;
		case fcE_LANGUAGE_TYPE.ESP:
			result = "ES";
			break;
		case fcE_LANGUAGE_TYPE.FRA:
			result = "FR";
			break;
		case fcE_LANGUAGE_TYPE.ITA:
			result = "IT";
			break;
		case fcE_LANGUAGE_TYPE.RUS:
			result = "RU";
			break;
		case fcE_LANGUAGE_TYPE.SWE:
			result = "SE";
			break;
		case fcE_LANGUAGE_TYPE.TUR:
			result = "TR";
			break;
		case fcE_LANGUAGE_TYPE.IDN:
			result = "ID";
			break;
		case fcE_LANGUAGE_TYPE.PRT:
			result = "BR";
			break;
		case fcE_LANGUAGE_TYPE.THA:
			result = "TH";
			break;
		}
		return result;
	}

	public static bool IsKoreaWebplayer()
	{
		return false;
	}
}
