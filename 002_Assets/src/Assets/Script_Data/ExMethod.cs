/*
 * Static extension helpers for the game's UI, data and currency code: they parse strings, format
 * time spans with Chinese unit words, check and spend balances held in CURRENCY_TYPE maps, resize
 * NGUI sprites after swapping atlases, and reversibly scramble ints and strings. The currency
 * checks read the map they are given, but the shortfall prompt reads MainPanelLogic,
 * GameRunningData and PopPackageLogic singletons. The key properties cache values derived from
 * SystemInfo.deviceUniqueIdentifier in static fields on first read, and KeyChars1 and KeyChars2
 * are built from KeyStr. So DES output and int scrambling can only be reversed on the device that
 * produced them.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using System.Security.Cryptography;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;
using System.Linq;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public static class ExMethod
{
	/// <summary>
	/// Maps a ranking name to its icon sprite name; GetSuitRateSpr indexes it directly, so any
	/// other string throws KeyNotFoundException.
	/// </summary>
	private static readonly IDictionary< string, string > suitRateSprMap = new Dictionary< string, string >()
	{
		{ ECommdityRanking.SS.ToString(), "Icon_SS" },
		{ ECommdityRanking.S.ToString(), "Icon_S" },
		{ ECommdityRanking.A.ToString(), "Icon_A" },
		{ ECommdityRanking.B.ToString(), "Icon_B" },
		{ ECommdityRanking.C.ToString(), "Icon_C" }
	};
	
	#region string
	/// <summary>
	/// Upper-cases only an ASCII a–z first character by subtracting 32, e.g. "abc" becomes "Abc";
	/// other first characters pass through, and an empty string throws IndexOutOfRangeException on
	/// _str[0].
	/// </summary>
	public static string FirstToUpper(this string _str)
	{
		if (_str[0] >= 'a' && _str[0] <= 'z')
		{
			return ((char)(_str[0] - 32)).ToString() + _str.Substring(1);
		}
		
		return _str;
	}
	
	/// <summary>
	/// Null or empty gives 0, and TryParse leaves result at 0 on failure, so "12x" also yields 0
	/// rather than throwing.
	/// </summary>
	public static int ToInt32(this string val)
	{
		if (string.IsNullOrEmpty(val))
		{
			return 0;
		}
		
		int result;
		
		int.TryParse(val, out result);
		
		return result;
	}
	
	/// <summary>
	/// Same contract as ToInt32: null, empty or unparsable input gives 0; float.TryParse here uses
	/// the current culture's decimal separator.
	/// </summary>
	public static float ToSingle(this string val)
	{
		if (string.IsNullOrEmpty(val))
		{
			return 0.0f;
		}
		
		float result;
		
		float.TryParse(val, out result);
		
		return result;
	}
	
	/// <summary>
	/// bool.TryParse accepts only "true"/"false" (any case), so "1" or "yes" give false.
	/// </summary>
	public static bool ToBool(this string val)
	{
		if (string.IsNullOrEmpty(val))
		{
			return false;
		}
		
		bool result;
		
		bool.TryParse(val, out result);
		
		return result;
	}
	
	public static void SetViewArea(this Camera camera, float _near = 0f, float _far = 0f)
	{
		camera.nearClipPlane = _near;
		camera.farClipPlane = _far;
	}
	
	/// <summary>
	/// Climbs parents until it meets an object whose name ends in "(Clone)", the suffix Unity's
	/// Instantiate adds, or reaches the scene root. The result is the instantiated root containing
	/// trans, or trans itself if it is one.
	/// </summary>
	public static Transform GetWholeTrans(this Transform trans)
	{
		Transform retTrans = trans;
		
		while (retTrans.parent != null)
		{
			if (retTrans.gameObject.name.EndsWith("(Clone)") == true)
			{
				break;
			}
			
			retTrans = retTrans.parent;
		}
		
		return retTrans;
	}
	
	/// <summary>
	/// An out-of-range index falls back to element 0 instead of throwing; an empty array still
	/// throws on arr[0].
	/// </summary>
	public static T GetArrValueByIndex< T >(this T[] arr, int _index = 0)
	{
		if (_index >= 0 && _index < arr.Length)
		{
			return arr[ _index ];
		}
		
		return arr[ 0 ];
	}
	
	/// <summary>
	/// Appends nonzero units from largest to smallest (天 day, 小时 hour, 分钟 minute, 秒 second), at
	/// most _length of them; zero units are skipped without using up the budget. E.g. 1 day 0 h 5
	/// min 30 s with _length 2 gives "1天5分钟": days take the count from 2 to 1, hours are skipped,
	/// minutes take it to 0, and seconds return early. A zero span returns an empty string.
	/// </summary>
	public static string GetTimeStr(this TimeSpan _timeSpan, int _length, bool _isChinese = true)
	{
		int realLength = _length;
		
		string timeStr = string.Empty;
		
		if (_timeSpan.Days > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				timeStr += _timeSpan.Days + "天";
			}
			else
			{
				return timeStr;
			}
		}
		
		if (_timeSpan.Hours > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				timeStr += _timeSpan.Hours + "小时";
			}
			else
			{
				return timeStr;
			}
		}
		
		if (_timeSpan.Minutes > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				timeStr += _timeSpan.Minutes + "分钟";
			}
			else
			{
				return timeStr;
			}
		}
		
		if (_timeSpan.Seconds > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				timeStr += _timeSpan.Seconds + "秒";
			}
			else
			{
				return timeStr;
			}
		}
		
		return timeStr;
	}
	
	/// <summary>
	/// Shows up to two nonzero units across three labels: the first unit's number goes to _first
	/// and clears _second, the second unit's number goes to _second, and _desc gets the
	/// accumulated, space-padded unit words. E.g. 2 h 30 min sets _first "2", then _second "30",
	/// with _desc ending as "  小时      分". A span with no nonzero units leaves all three labels
	/// untouched.
	/// </summary>
	public static void SetTimeStr(this TimeSpan _timeSpan, ref UILabel _desc, ref UILabel _first, ref UILabel _second)
	{
		int realLength = 2;
		
		int tCount = 1;
		string timeStr = string.Empty;
		if (_timeSpan.Days > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				if (tCount == 1)
				{
					timeStr += "  天";
					_first.SetText(_timeSpan.Days);
					_second.SetText(string.Empty);
				}
				else
				{
					timeStr += "      天";
					_second.SetText(_timeSpan.Days);
				}
				tCount++;
				_desc.SetText(timeStr);
			}
			else
			{
				return;
			}
		}
		
		if (_timeSpan.Hours > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				if (tCount == 1)
				{
					timeStr += "  小时";
					_first.SetText(_timeSpan.Hours);
					_second.SetText(string.Empty);
				}
				else
				{
					timeStr += "      小时";
					_second.SetText(_timeSpan.Hours);
				}
				tCount++;
				_desc.SetText(timeStr);
			}
			else
			{
				return;
			}
		}
		
		if (_timeSpan.Minutes > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				if (tCount == 1)
				{
					timeStr += "  分钟";
					_first.SetText(_timeSpan.Minutes);
					_second.SetText(string.Empty);
				}
				else
				{
					timeStr += "      分";
					_second.SetText(_timeSpan.Minutes);
				}
				tCount++;
				_desc.SetText(timeStr);
			}
			else
			{
				return;
			}
		}
		
		if (_timeSpan.Seconds > 0)
		{
			if (realLength >= 1)
			{
				--realLength;
				if (tCount == 1)
				{
					timeStr += "秒   ";
					_first.SetText(_timeSpan.Seconds);
					_second.SetText(string.Empty);
				}
				else
				{
					timeStr += "      秒";
					_second.SetText(_timeSpan.Seconds);
				}
				tCount++;
				_desc.SetText(timeStr);
			}
			else
			{
				return;
			}
		}
	}

	public static string GetSuitRateSpr(this string _clothStar)
	{
		return suitRateSprMap[ _clothStar ];
	}

	/// <summary>
	/// Returns one plus the position of the highest set bit, by counting right shifts until the
	/// value reaches zero: 1 → 1, 2 → 2, 4 → 3, 8 → 4. A value of 0 also returns 1.
	/// </summary>
	public static int GetSuitIndex(this CLOTH_INDEX_TYPE _clothIndexType)
	{
		int retValue = 1;
		int cur = (int)_clothIndexType;
		while( ( cur >>= 1 ) != 0 )
		{
			retValue++;
		}
		return retValue;
	}

	/// <summary>
	/// The Contains pre-check and the scan both use equality, so -1 means the item is absent.
	/// </summary>
	public static int GetIndex< T >(this IList< T > _lst, T _obj)
	{
		if (_lst.Contains( _obj))
		{
			for (int i = 0; i < _lst.Count; i++)
			{
				if (_lst[ i ].Equals( _obj ))
				{
					return i;
				}
			}
		}

		return -1;
	}
	#endregion
	
	#region GameObject
	public static void ChangeTex(this GameObject obj, Texture tex)
	{
		obj.Renderer().material.mainTexture = tex;
	}
	
	/// <summary>
	/// Swaps the texture only when the name differs, so repeat calls with the same name neither
	/// reload nor unload. The old texture is released through OptimizeMeshRenderManager by its name
	/// before the new one is loaded.
	/// </summary>
	public static void UnloadAndChangeTex(this GameObject obj, string texName)
	{
		if (null == obj.Renderer().material.mainTexture)
		{
			obj.Renderer().material.mainTexture = Singleton<OptimizeMeshRenderManager>.Instance.LoadTex(texName);
		}
		else if (obj.Renderer().material.mainTexture.name.Equals(texName) == false)
		{
			Singleton<OptimizeMeshRenderManager>.Instance.UnloadTex(obj.Renderer().material.mainTexture.name);
			obj.Renderer().material.mainTexture = Singleton<OptimizeMeshRenderManager>.Instance.LoadTex(texName);
		}
	}

	/// <summary>
	/// Acts only on materials using the flow shader; other shaders are left untouched. The flow is
	/// switched on only for THIRD cloth on the two listed hero types, and every other combination
	/// sets _FlowToggle to 0.
	/// </summary>
	public static void SetFlowLight(this GameObject obj, int _role, CLOTH_INDEX_TYPE _clothType)
	{
		if (obj.Renderer().material.shader.name == "OBORO/Toon_AlphaCutout_Flow")
		{
			if (_clothType == CLOTH_INDEX_TYPE.THIRD)
			{
				if (_role == RoleLogicNew.HeroType.ZhuangZhuang || _role == RoleLogicNew.HeroType.TTFather)
				{
					obj.Renderer().material.SetFloat( "_FlowToggle", 1.0f );
					
					return;
				}
			}

			obj.Renderer().material.SetFloat( "_FlowToggle", 0.0f );
		}
	}
	#endregion
	
	#region CurrencyTypeValuePair
	/// <summary>
	/// Stops at the first pair whose balance is short, so later pairs are not checked. Values are
	/// truncated to int before comparing. The prompt, suppressed while MainPanelLogic.buyItem is
	/// set, shows the missing amount computed against GameRunningData's map rather than the map
	/// passed in. A currency type absent from the map throws KeyNotFoundException.
	/// </summary>
	public static bool IsCurrencyEnough(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair tCurrencyTypeValuePair = null;
		for (int i = 0; i < _currencyInfoArr.Length; ++i)
		{
			tCurrencyTypeValuePair = _currencyInfoArr[ i ];
			if ((int)CurrencyInfoMap[ tCurrencyTypeValuePair.CurrencyType ].CurrencyValue < (int)tCurrencyTypeValuePair.CurrencyValue)
			{
				if (MainPanelLogic.m_pIns.buyItem == false)
				{
					int temp = (int)(tCurrencyTypeValuePair.CurrencyValue - GameRunningData.m_pIns.CurrencyInfoMap[ tCurrencyTypeValuePair.CurrencyType ].CurrencyValue);
					PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(tCurrencyTypeValuePair.CurrencyType, temp);
				}
				
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Unlike the array overload, the prompt here is given the full _gemUsed amount, not the
	/// shortfall.
	/// </summary>
	public static bool IsGemEnough(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, int _gemUsed)
	{
		if ((int)CurrencyInfoMap[ CURRENCY_TYPE.GEM ].CurrencyValue < _gemUsed)
		{
			if (MainPanelLogic.m_pIns.buyItem == false)
			{
				PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GEM, _gemUsed);
			}
			
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same comparison as IsGemEnough but never opens the purchase prompt.
	/// </summary>
	public static bool IsGemEnoughNoPop(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, int _gemUsed)
	{
		if ((int)CurrencyInfoMap[ CURRENCY_TYPE.GEM ].CurrencyValue < _gemUsed) {
			return false;
		}
		return true;
	}
	
	public static bool IsCoinEnough(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, int _coinUsed)
	{
		if ((int)CurrencyInfoMap[ CURRENCY_TYPE.GOLD ].CurrencyValue < _coinUsed)
		{
			if (MainPanelLogic.m_pIns.buyItem == false)
			{
				PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, _coinUsed);
			}
			
			return false;
		}
		
		return true;
	}

	public static bool IsCoinEnoughNoPop(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, int _coinUsed)
	{
		if ((int)CurrencyInfoMap[ CURRENCY_TYPE.GOLD ].CurrencyValue < _coinUsed) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// The prompt receives the full required value rather than the difference.
	/// </summary>
	public static bool IsCurrencyEnough(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
	{
		if ((int)CurrencyInfoMap[ _currencyInfoArr.CurrencyType ].CurrencyValue < (int)_currencyInfoArr.CurrencyValue)
		{
			if (MainPanelLogic.m_pIns.buyItem == false)
			{
				PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(_currencyInfoArr.CurrencyType, (int)_currencyInfoArr.CurrencyValue);
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same stop-at-first-shortfall check as IsCurrencyEnough but silent; IsCurrencyEnoughNoPop
	/// below also matches it.
	/// </summary>
	public static bool IsCurrencyEnoughForDT(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair tCurrencyTypeValuePair = null;
		for (int i = 0; i < _currencyInfoArr.Length; ++i)
		{
			tCurrencyTypeValuePair = _currencyInfoArr[ i ];
			if ((int)CurrencyInfoMap[ tCurrencyTypeValuePair.CurrencyType ].CurrencyValue < (int)tCurrencyTypeValuePair.CurrencyValue)
			{
				return false;
			}
		}
		return true;
	}
	
	public static bool IsCurrencyEnoughNoPop(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair tCurrencyTypeValuePair = null;
		for (int i = 0; i < _currencyInfoArr.Length; ++i)
		{
			tCurrencyTypeValuePair = _currencyInfoArr[ i ];
			if ((int)CurrencyInfoMap[ tCurrencyTypeValuePair.CurrencyType ].CurrencyValue < (int)tCurrencyTypeValuePair.CurrencyValue)
			{
				return false;
			}
		}
		return true;
	}
	
	public static bool IsCurrencyEnoughNoPop(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CURRENCY_TYPE _type, int _value)
	{
		if ((int)CurrencyInfoMap[ _type ].CurrencyValue >= _value) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Performs no balance check itself, so callers that must not overspend run an IsCurrencyEnough
	/// variant first; each pair is deducted through its map entry's own UseCurrency.
	/// </summary>
	public static void UseCurrency(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
	{
		CurrencyTypeValuePair tCurrencyTypeValuePair = null;
		for (int i = 0; i < _currencyInfoArr.Length; ++i)
		{
			tCurrencyTypeValuePair = _currencyInfoArr[ i ];
			CurrencyInfoMap[ tCurrencyTypeValuePair.CurrencyType ].UseCurrency((int)tCurrencyTypeValuePair.CurrencyValue);
		}
	}
	
	public static void UseCurrency(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
	{
		CurrencyInfoMap[ _currencyInfoArr.CurrencyType ].UseCurrency((int)_currencyInfoArr.CurrencyValue);
	}
	
	public static void UseCurrency(this IDictionary< CURRENCY_TYPE, CurrencyTypeValuePair > CurrencyInfoMap, CURRENCY_TYPE _type, int _value)
	{
		CurrencyInfoMap[ _type ].UseCurrency(_value);
	}
	#endregion

	#region pay,
	public static bool IsPay4Gem(this PayType _payType)
	{
		return PayThreeNet.IsPay4Gem( _payType );
	}
	#endregion
	
	#region Encrypting
	/// <summary>
	/// Lazy caches for the device-derived keys; null and -1 mean "not computed yet".
	/// </summary>
	private static string keyStr = null;
	private static byte[] keyChars1 = null;
	private static byte[] keyChars2 = null;
	private static int keyInt = -1;
	
	/// <summary>
	/// Base64 of the device identifier, computed once and reused by KeyChars1 and KeyChars2.
	/// </summary>
	public static string KeyStr
	{
		get
		{
			if (string.IsNullOrEmpty(keyStr))
			{
				keyStr = Base64Encode(SystemInfo.deviceUniqueIdentifier);
			}
			
			return keyStr;
		}
	}
	/// <summary>
	/// The first 8 characters of KeyStr as UTF-8 bytes, the 8-byte DES key length; the appended
	/// digits pad the string so Substring never runs short.
	/// </summary>
	public static byte[] KeyChars1
	{
		get
		{
			if (keyChars1 == null)
			{
				keyChars1 = Encoding.UTF8.GetBytes((KeyStr + "12345678").Substring(0, 8));
			}
			
			return keyChars1;
		}
	}
	/// <summary>
	/// The last 8 characters of KeyStr, with digits prepended so an identifier shorter than 8
	/// characters still yields 8 bytes; used as the DES IV.
	/// </summary>
	public static byte[] KeyChars2
	{
		get
		{
			if (keyChars2 == null)
			{
				keyChars2 = Encoding.UTF8.GetBytes(("12345678" + KeyStr).Substring(("12345678" + KeyStr).Length - 8, 8));
			}
			
			return keyChars2;
		}
	}

	/// <summary>
	/// Math.Abs keeps the cached value non-negative, so it can never collide with the -1 "unset"
	/// marker once computed.
	/// </summary>
	public static int KeyInt
	{
		get
		{
			if (keyInt == -1)
			{
				keyInt = Math.Abs(SystemInfo.deviceUniqueIdentifier.GetHashCode());
			}
			
			return keyInt;
		}
	}

	/// <summary>
	/// XOR with the key and then bitwise NOT; Decrypt applies NOT and XOR again to undo it. E.g.
	/// key 5, value 3: 3^5 = 6, ~6 = -7; decrypting, ~(-7) = 6 and 6^5 = 3.
	/// </summary>
	public static int Encrypt(this int _srcInt)
	{
		return ~( _srcInt ^ ExMethod.KeyInt );
	}

	public static int Decrypt(this int _srcInt)
	{
		return ~_srcInt ^ ExMethod.KeyInt;
	}
	
	public static string Base64Encode(this string _srcStr)
	{
		//获取byte类型数组，该数组是按照utf-8将字符串转码而成
		byte[] buffer = Encoding.UTF8.GetBytes(_srcStr);
		//将byte数组转成64进制的数组
		return Convert.ToBase64String(buffer);
	}
	
	public static string Base64Decode(this string _srcStr)
	{
		//将字符串解码为64进制的byte数组
		byte[] buffer = Convert.FromBase64String(_srcStr);
		//将byte数组按照utf-8格式转成string类型
		return Encoding.UTF8.GetString(buffer);
	}

	/// <summary>
	/// Percent-encodes every UTF-8 byte, letters included, as lowercase hex without zero padding.
	/// E.g. "A" (0x41) gives "%41", and a newline (0x0A) gives "%a".
	/// </summary>
	public static string UrlEncode(this string _srcStr)
	{
		StringBuilder sb = new StringBuilder();
		byte[] buf = Encoding.UTF8.GetBytes(_srcStr);
		for (int index = 0; index < buf.Length; index++)
		{
			sb.Append("%" + Convert.ToString(buf[index], 16));
		}
		return sb.ToString();
	}
	
	/// <summary>
	/// A key shorter than 8 characters falls back to the device key KeyChars1; otherwise its first
	/// 8 characters are used. Any exception, such as a null key or a key whose first 8 characters
	/// encode to more than 8 bytes, returns the input unchanged. The Base64 result can only be read
	/// back by DecryptDES with the same key on the same device.
	/// </summary>
	public static string EncryptDES(this string encryptString, string encryptKey = "")
	{
		try
		{
			byte[] rgbKey;
			if (encryptKey.Length < 8)
			{
				rgbKey = KeyChars1;
			}
			else
			{
				rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
			}
			byte[] rgbIV = KeyChars2;
			byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
			cStream.Write(inputByteArray, 0, inputByteArray.Length);
			// FlushFinalBlock writes the padded last block; without it the output would be
			// truncated.
			cStream.FlushFinalBlock();
			return Convert.ToBase64String(mStream.ToArray());
		}
		catch
		{
			return encryptString;
		}
	}
	
	/// <summary>
	/// Mirrors EncryptDES. Input that is not Base64, or not decryptable with this key and IV, comes
	/// back unchanged instead of throwing.
	/// </summary>
	public static string DecryptDES(this string decryptString, string decryptKey = "")
	{
		try
		{
			byte[] rgbKey;
			if (decryptKey.Length < 8)
			{
				rgbKey = KeyChars1;
			}
			else
			{
				rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
			}
			byte[] rgbIV = KeyChars2;
			byte[] inputByteArray = Convert.FromBase64String(decryptString);
			DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
			cStream.Write(inputByteArray, 0, inputByteArray.Length);
			cStream.FlushFinalBlock();
			return Encoding.UTF8.GetString(mStream.ToArray());
		}
		catch
		{
			return decryptString;
		}
	}
	#endregion

	/// <summary>
	/// Counts the enum members whose bits are all present in _type, e.g. members 1 and 4 within 5
	/// give 2. A member whose value is 0, if the enum has one, always matches.
	/// </summary>
	public static int GetStarCount(this STAR_TYPE _type)
	{
		int count = 0;
		
		string[] arr = Enum.GetNames(typeof(STAR_TYPE));
		for(int i = (arr.Length - 1); i >= 0 ; i--)
		{
			STAR_TYPE curType = arr[i].Convert2EnumType< STAR_TYPE >();
			
			count += (_type & curType) == curType ? 1 : 0;
		}
		
		return count;
	}
	
	#region UISprite.SetSprite
	/// <summary>
	/// Sets the sprite to its native size first, then shrinks whichever side exceeds its limit.
	/// Setting the aspect mode before each resize makes NGUI adjust the other side to keep
	/// proportions: native 200×100 with limits 100×100 ends at 100×50. A negative _maxWidth skips
	/// limiting altogether.
	/// </summary>
	public static void SetSpriteDynamicMax(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _maxWidth , int _maxHeight)
	{
		_sprite.SetSpriteDynamic(_atlas, _spriteName, true);
		
		if (_maxWidth < 0)
		{
			return;
		}

		if (_sprite.width > _maxWidth)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			_sprite.width = _maxWidth;
		}
		if (_sprite.height > _maxHeight)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			_sprite.height = _maxHeight;
		}
	}

	public static void SetSpriteDynamicMax(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _maxWidth)
	{
		_sprite.SetSpriteDynamicMax( _atlas, _spriteName, _maxWidth, _maxWidth );
	}

	/// <summary>
	/// Also only shrinks, like SetSpriteDynamicMax, but checks height before width, so a sprite
	/// over both limits finishes clamped by width.
	/// </summary>
	public static void SetSpriteDynamicMin(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _minWidth, int _minHeight)
	{
		_sprite.SetSpriteDynamic(_atlas, _spriteName, true);
		
		if (_minWidth < 0)
		{
			return;
		}
		
		if (_sprite.height > _minHeight)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			_sprite.height = _minHeight;
		}
		
		if (_sprite.width > _minWidth)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			_sprite.width = _minWidth;
		}
	}

	public static void SetSpriteDynamicMin(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _minWidth)
	{
		_sprite.SetSpriteDynamicMin( _atlas, _spriteName, _minWidth, _minWidth );
	}

	/// <summary>
	/// ATLAS_TYPE.NONE keeps the current atlas. Free aspect is set before MakePixelPerfect so the
	/// widget can take the sprite's native size in both dimensions.
	/// </summary>
	public static void SetSpriteDynamic(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, bool _changeSize = true)
	{
		if (_atlas != ATLAS_TYPE.NONE)
		{
			_sprite.SetAtlas(_atlas);
		}

		_sprite.spriteName = _spriteName;

		if (_changeSize)
		{
			_sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			_sprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Releases the sprite's current atlas by name through UIAtlasManager before loading the one
	/// named by the enum's description, so the release happens even when the same atlas is
	/// reloaded.
	/// </summary>
	public static void SetAtlas(this UISprite _sprite, ATLAS_TYPE _atlasType)
	{
		if (_sprite.atlas != null)
		{
			Singleton<UIAtlasManager>.Instance.UnloadAtlas(_sprite.atlas.name);
		}
		
		_sprite.atlas = Singleton<UIAtlasManager>.Instance.LoadAtlas(_atlasType.GetDesc());
	}
	
	public static void SetSpriteDynamicByWidthOrHigh(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _length, bool _byWidth = true)
	{
		if (_atlas != ATLAS_TYPE.NONE)
		{
			_sprite.SetAtlas(_atlas);
		}
		
		SetSpriteDynamicByWidthOrHigh(_sprite, _spriteName, _length, _byWidth);
	}
	
	/// <summary>
	/// Sizes to native first, then fixes one side to _length and lets the aspect mode derive the
	/// other; e.g. native 64×32 with width 128 becomes 128×64.
	/// </summary>
	public static void SetSpriteDynamicByWidthOrHigh(this UISprite _sprite, string _spriteName, int _length, bool _byWidth = true)
	{
		_sprite.spriteName = _spriteName;
		_sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		_sprite.MakePixelPerfect();
		_sprite.keepAspectRatio = _byWidth ? UIWidget.AspectRatioSource.BasedOnWidth : UIWidget.AspectRatioSource.BasedOnHeight;
		if (_byWidth) {
			_sprite.width = _length;
		}
		else {
			_sprite.height = _length;
		}
	}
	#endregion
	
	/// <summary>
	/// A null label is ignored, but a null _value throws on ToString.
	/// </summary>
	public static void SetText(this UILabel label, object _value)
	{
		if(label != null)
		{
			label.text = _value.ToString();
		}
	}
	public static void AddText(this UILabel label, object _value)
	{
		if(label != null)
		{
			label.text += _value.ToString();
		}
	}
	
	/// <summary>
	/// Sets the localization key only while the object is active; on an inactive object the call
	/// does nothing.
	/// </summary>
	public static void SetText(this UILocalize local, object _value)
	{
        if (local.gameObject.activeSelf)
        {
            local.key = _value.ToString();
        }
	}

	public static string Base64Encry(this string srcTxt)
	{
		//1、取byte[]
		byte[] buffer =  Encoding.UTF8.GetBytes(srcTxt);
		
		return Convert.ToBase64String(buffer);
	}
	
	public static string Base64Decry(this string srcTxt)
	{
		byte[] buffer = Convert.FromBase64String(srcTxt);
		
		return Encoding.UTF8.GetString(buffer);
	}
	
	#region keyInt
	/// <summary>
	/// Cache for IntKey, built with the same hash as KeyInt but held in its own field.
	/// </summary>
	private static int intKey = -1;

	public static int IntKey
	{
		get
		{
			if (intKey == -1)
			{
				intKey = Math.Abs(SystemInfo.deviceUniqueIdentifier.GetHashCode());
			}
			
			return intKey;
		}
	}
	
	private static int tKey = -1;
	private static int key = -1;
	public static bool IsNewDeviceUniqueId = false;

	/// <summary>
	/// The first call on a device without the "EncryKey" preference stores the identifier's raw
	/// hash there. Later launches load the stored value and set IsNewDeviceUniqueId when the
	/// current hash differs, so the stored key keeps winning after the identifier changes. Unlike
	/// KeyInt, the value may be negative.
	/// </summary>
	public static int Key
	{
		get
		{
			if (!PlayerPrefs.HasKey("EncryKey"))
			{
				key = SystemInfo.deviceUniqueIdentifier.GetHashCode();
				PlayerPrefs.SetInt("EncryKey", key);
			}
			else
			if (key == -1)
			{
				key = PlayerPrefs.GetInt("EncryKey", -1);
				tKey = SystemInfo.deviceUniqueIdentifier.GetHashCode();
				
				if (key != tKey)
				{
					IsNewDeviceUniqueId = true;
				}
			}
			
			return key;
		}
	}

	/// <summary>
	/// Same NOT/XOR pair as Encrypt and Decrypt, keyed by IntKey; IntDecry undoes IntEncry.
	/// </summary>
	public static int IntEncry(this int srcInt)
	{
		return ~(srcInt ^ ExMethod.IntKey);	
	}

	public static int IntDecry(this int srcInt)
	{
		return ~srcInt ^ ExMethod.IntKey;	
	}

	#endregion

	#region toggleoff
	/// <summary>
	/// Deactivates the instantiated root found by the same climb as GetWholeTrans, or the scene
	/// root if no "(Clone)" ancestor exists.
	/// </summary>
	public static void HideWholeGameobject(this Transform trans)
	{
		Transform retTrans = trans;
		
		while (retTrans.parent != null)
		{
			if (retTrans.gameObject.name.EndsWith("(Clone)") == true)
			{
				break;
			}
			
			retTrans = retTrans.parent;
		}
		
		retTrans.gameObject.SetActive(false);
	}
	
	public static void HideWholeGameobject(this GameObject obj)
	{
		HideWholeGameobject(obj.transform);
	}

	/// <summary>
	/// Au costs 20 gems, Ag 10, and every other ticket type 5.
	/// </summary>
	public static CurrencyTypeValuePair GetTicketPrice(this TICKET_TYPE _ticketType)
	{
		if (_ticketType == TICKET_TYPE.Au)
		{
			return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 20);
		}
		else if (_ticketType == TICKET_TYPE.Ag)
		{
			return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 10);
		}
		else
		{
			return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 5);
		}
	}

	#endregion

	/// <summary>
	/// Walks entries in the dictionary's enumeration order and returns the first value whose key is
	/// greater than _key. If none is, it returns the last entry's value, or default(T) for an empty
	/// dictionary. The keys act as ascending thresholds only when they enumerate in ascending
	/// order.
	/// </summary>
	public static T GetResultByKey<T>(this IDictionary< int, T > dic, int _key)
	{
		KeyValuePair<int, T> tKVP = new KeyValuePair<int, T>();
		
		foreach(KeyValuePair<int, T> tmpKVP in dic)
		{
			tKVP = tmpKVP;
			
			if(_key < tmpKVP.Key)
			{
				return tmpKVP.Value;
			}
		}
		
		return tKVP.Value;
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so every key can be picked; an empty
	/// dictionary throws on lstKeys[0].
	/// </summary>
	public static T RandKey<T, V>(this IDictionary< T,V > Dic)
	{
		IList<T> lstKeys = new List<T>( Dic.Keys );
		return lstKeys[ UnityEngine.Random.Range( 0, lstKeys.Count ) ];
	}

	public static bool ContainsKey(this JsonData _jsondata, System.Object _key)
	{
		IDictionary tIDictionary = (IDictionary)_jsondata;
		
		return tIDictionary.Contains(_key);
	}
	
	/// <summary>
	/// Checks declared values only; a combination of flag members is not defined and returns false.
	/// </summary>
	public static bool IsEnumType< T >(this int _src) where T : struct
	{
		return Enum.IsDefined(typeof(T), _src);
	}

	public static T GetValueByKey< S, T >(this IDictionary< S, T > dic, S _key, T _defaultValue = default(T))
	{
		if (dic.ContainsKey(_key))
		{
			return dic[ _key ];
		}
		
		return _defaultValue;
	}

	public static string GetAttributeValue(this XmlElement xe, string _key, 
	                                       string _defaultValue = "")
	{
		if (xe.HasAttribute(_key))
		{
			return xe.GetAttribute(_key);
		}
		
		return _defaultValue;
	}
	
	/// <summary>
	/// Splits on ';', drops empty segments and any segment that does not contain exactly one ':'.
	/// Each remaining segment goes to the CurrencyTypeValuePair string constructor. E.g. "a:1;b:2;"
	/// yields two pairs, and the trailing empty segment is dropped.
	/// </summary>
	public static CurrencyTypeValuePair[] Conver2CurrencyTypeValuePairArr( this string unlockNeedValueStr )
	{
		List< CurrencyTypeValuePair > currencyTypeValuePairList = new List< CurrencyTypeValuePair >();
		
		string[] priceColumn = unlockNeedValueStr.Split( ';' );
		for ( int i = 0; i < priceColumn.Length; i++ )
		{
			if( priceColumn[ i ].Equals( string.Empty ) )
			{
				continue;
			}
			if ( priceColumn[ i ].Split( ':' ).Length != 2 )
			{
				continue;
			}
			currencyTypeValuePairList.Add( new CurrencyTypeValuePair( priceColumn[ i ] ) );
		}
		
		return currencyTypeValuePairList.ToArray();
	}

	/// <summary>
	/// Enum.Parse is case-sensitive here and throws ArgumentException for unknown names.
	/// </summary>
	public static T Convert2EnumType< T >(this string enumStr) where T : struct
	{
		return (T)Enum.Parse(typeof(T), enumStr);
	}

	/// <summary>
	/// Case-sensitive exact name match; numeric strings return false, although Convert2EnumType
	/// would accept them.
	/// </summary>
	public static bool IsEnumType< T >(this string enumStr) where T : struct
	{
		return Enum.GetNames(typeof(T)).Contains(enumStr);
	}
	
	public static bool Contains<T>(this T[] Arr, T _item)
	{
		for (int i = 0; i < Arr.Length; ++i)
		{
			if (Arr[ i ].Equals(_item))
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Returns the first matching key in enumeration order, or default(S) when no value matches.
	/// </summary>
	public static S GetKeyByValue< S, T >(this IDictionary< S, T > dic, T _value) where T : struct
	{
		foreach(KeyValuePair<S, T> kvp in dic)
		{
			if(kvp.Value.Equals(_value))
			{
				return kvp.Key;
			}
		}
		
		return default(S);
	}
	
	public static void SetValue(this NGUISlider slider, float _value = 0f)
	{
		slider.value = _value;
	}
	
	public static void SetValue(this NGUIProgressBar progressBar, float _value = 0f)
	{
		progressBar.value = _value;
	}
	
	/// <summary>
	/// For sprites this sets the fill amount, not the displayed sprite.
	/// </summary>
	public static void SetValue(this UISprite uiSprite, float _value = 0f)
	{
		uiSprite.fillAmount = _value;
	}
	
	public static void SetValue(this UIToggle toggle, bool _value)
	{
		toggle.value = _value;
	}
	
	/// <summary>
	/// DescMap is built on the first call and reused; it is public and replaceable, so a map
	/// missing a day makes this throw.
	/// </summary>
	public static string GetWeekDayDesc(this DayOfWeek _dayOfWeek)
	{
		if (DescMap == null)
		{
			DescMap = new Dictionary<DayOfWeek, string>()
			{
				{ DayOfWeek.Monday		, "周一" },
				{ DayOfWeek.Tuesday		, "周二" },
				{ DayOfWeek.Wednesday	, "周三" },
				{ DayOfWeek.Thursday	, "周四" },
				{ DayOfWeek.Friday		, "周五" },
				{ DayOfWeek.Saturday	, "周六" },
				{ DayOfWeek.Sunday		, "周日" }
			};
		}
		
		return DescMap[ _dayOfWeek ];
	}
	
	public static IDictionary<DayOfWeek, string> DescMap = null;
	
	/// <summary>
	/// Formats minutes as zero-padded "HH:MM" without wrapping past a day: 75 gives "01:15", and
	/// 1500 gives "25:00".
	/// </summary>
	public static string GetDayPeriod(this int _minutes)
	{
		var h = _minutes / 60;
		var m = _minutes % 60;
		string time = string.Empty;
		if (h < 10)
		{
			time += "0" + h + ":";
		}
		else
		{
			time += h + ":";
		}
		
		if (m < 10)
		{
			time += "0" + m;
		}
		else
		{
			time += m;
		}
		
		return time;
	}
	
	/// <summary>
	/// Combines two shape values as current×10 + next, e.g. 2 and 3 give 23; the cast does not
	/// check that the enum defines the result.
	/// </summary>
	public static RoadShapeType GetTransType(this RoadShapeType _curSType, RoadShapeType _nextType)
	{
		return (RoadShapeType)((int)_curSType * 10 + (int)_nextType);
	}
	
	#region Vector3
	/// <summary>
	/// Vector3 is a struct, so SetX, SetY and SetZ change a copy; callers must assign the returned
	/// vector back.
	/// </summary>
	public static Vector3 SetX(this Vector3 vec, float _x)
	{
		vec.x = _x;
		return vec;
	}
	
	public static Vector3 SetY(this Vector3 vec, float _y)
	{
		vec.y = _y;
		return vec;
	}
	
	public static Vector3 SetZ(this Vector3 vec, float _z)
	{
		vec.z = _z;
		return vec;
	}
	#endregion
	
	#region Cook
	
	#region CK_Effect
	/// <summary>
	/// The four additive effects; IsSingleUse is true for all other effects except None, so no
	/// effect is both.
	/// </summary>
	public static bool IsAddition(this CK_Effect _type)
	{
		if (_type == CK_Effect.AddAtk
		 || _type == CK_Effect.AddCoin
		 || _type == CK_Effect.AddScore
		 || _type == CK_Effect.AddScoreLv)
		{
			return true;
		}
		
		return false;
	}
	
	public static bool IsSingleUse(this CK_Effect _type)
	{
		if (_type != CK_Effect.None
		 && _type != CK_Effect.AddAtk
		 && _type != CK_Effect.AddCoin
		 && _type != CK_Effect.AddScore
		 && _type != CK_Effect.AddScoreLv)
		{
			return true;
		}
		
		return false;
	}
	#endregion
	
	#region CookDelicious
	/// <summary>
	/// A dish counts as additive when either of its two effect types is additive; IsSingleUse below
	/// uses the same either-type rule.
	/// </summary>
	public static bool IsAddition(this CookDelicious _food)
	{
		return _food.Type1.IsAddition() || _food.Type2.IsAddition();
	}
	
	public static bool IsSingleUse(this CookDelicious _food)
	{
		return _food.Type1.IsSingleUse() || _food.Type2.IsSingleUse();
	}
	
	#endregion
	#endregion
}
