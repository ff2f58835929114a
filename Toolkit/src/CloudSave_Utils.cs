/*
 * Gathers the string helpers used by the cloud-save code: hashing and the encryption entry points,
 * UTF-8 and Base64 conversion, an email format check, parsing of the server's tagged replies, and
 * URL rewriting by platform. The reply parsers handle two shapes. Paired tags like
 * <NAME>value</NAME> are read by GetValueInsideTag and GetValuesInsideTags, and inline tags like
 * <NAME=value> by GetValueOfTag, GetIntValueOfTag and ParseErrorCode. Apart from
 * GetValuesInsideTags, each parser reads only the first match.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public static class CloudSave_Utils {
  public static string RSA_encrypt (string toBeEncrypted) {
    return toBeEncrypted;
  }

  public static void generateAESkeyAndIV () {
  }
  public static string AES_encrypt (string input) {
	return AES_encrypt (input, false);
  }
  /// <summary>
  /// With MD5 set, the input is replaced by its hex MD5 digest before anything else, and the digest
  /// takes the place of the caller's text.
  /// </summary>
  public static string AES_encrypt (string input, bool MD5) {
	if (MD5)
	  input = MD5_encrypt (input);
	if (!CloudSave_Config.useEncryption) // in case of WebGL, the HTTPS certificate should be signed by a known authority - don't need the encryption
	  return input;
    return input;
  }
  public static string AES_decrypt (string input) {
	if (!CloudSave_Config.useEncryption) // in case of WebGL, the HTTPS certificate should be signed by a known authority - don't need the encryption
	  return input;
    // Reached only when encryption is on: an empty input is logged as an error and returns empty.
    if (input.Length == 0) {
      Debug.LogError ("The string to decrypt in AES is empty");
      return string.Empty;
    }
    return input;
  }

  /// <summary>
  /// Each of the 16 digest bytes becomes two lowercase hex digits, so the result is always 32
  /// characters.
  /// </summary>
  private static string GetMd5Hash(MD5 md5Hash, string input) {
	// Convert the input string to a byte array and compute the hash.
	byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
	// Create a new Stringbuilder to collect the bytes and create a string.
	StringBuilder sBuilder = new StringBuilder();
	// Loop through each byte of the hashed data and format each one as a hexadecimal string.
	for (int i = 0; i < data.Length; i++)
	  sBuilder.Append(data[i].ToString("x2"));
	// Return the hexadecimal string.
	return sBuilder.ToString();
  }

  public static string MD5_encrypt (string input) {
	var sMd5 = string.Empty;
	// Create a new instance of the MD5 object.
	using (MD5 md5Hash = MD5.Create())
	  sMd5 = GetMd5Hash(md5Hash, input);
	return sMd5;
  }

  public static string MD5_encryptWithSalt (string input) {
    // The salt is appended to the input, so two hashes match only if both were made from the same
    // text and the same configured salt.
    string saltedInput = input + CloudSave_Config.md5salt;
    return MD5_encrypt (saltedInput);
  }

  //converting utils 
  public static string convertBytesToString (byte[] bytes) {
    return System.Text.Encoding.UTF8.GetString (bytes, 0, bytes.Length);
  }
  public static byte[] convertStringToBytes (string s) {
    return System.Text.Encoding.UTF8.GetBytes(s);
  }

  //verification utils
  public static bool TestValidEmailFormat (string email) {
    // Passes only when there is exactly one '@' and the part after it has at least one '.' with a
    // non-empty last label. A domain without a dot or ending in a dot fails, and two '@' signs
    // give three parts and fail.
    string[] tokens = email.Split ('@');
    if (tokens.Length == 2) {
      string[] dotTokens = tokens [1].Split ('.');
      if (dotTokens.Length >= 2) {
        if (dotTokens [dotTokens.Length - 1].Length == 0)
          return false;
        return true;
      } else {
        return false;
      }
    } else {
      return false;
    }
  }
  /// <summary>
  /// Takes the first opening tag and the first closing tag after it; the value may be empty, and a
  /// missing closing tag returns false with an empty value.
  /// </summary>
  public static bool GetValueInsideTag (string text, string tag, out string value) {
    value = string.Empty;
    string oTag = "<" + tag + ">";
    string cTag = "</" + tag + ">";
    int oTagStart = text.IndexOf (oTag);
    if (oTagStart < 0)
      return false;
    oTagStart += oTag.Length;
    int ctagStart = text.IndexOf (cTag, oTagStart);
    if (ctagStart < 0)
      return false;
    value = text.Substring (oTagStart, ctagStart - oTagStart);
    return true;
  }

  public static string[] GetValuesInsideTags (string text, string tag) {
    List<string> values = new List<string>();
    string oTag = "<" + tag + ">";
    string cTag = "</" + tag + ">";
    // Scanning stops at the first opening tag that has no closing tag after it, and each new
    // search starts from an index derived from the previous match.
    for (int t=0; t<text.Length;) {
      int oTagStart = text.IndexOf (oTag, t);
      if (oTagStart < 0)
        break;
      oTagStart += oTag.Length;
      int ctagStart = text.IndexOf (cTag, oTagStart);
      if (ctagStart < 0)
        break;
      values.Add (text.Substring (oTagStart, ctagStart - oTagStart));
      t = oTagStart + cTag.Length;
    }
    return values.ToArray();
  }

  /// <summary>
  /// Entries are trimmed and empty ones skipped; the first '=' splits key from value, a bare entry
  /// maps to an empty string, and a repeated key keeps its last value. With ';', "a=1; b ;c=x=y"
  /// gives a as 1, b as empty and c as "x=y".
  /// </summary>
  public static Dictionary<string, string> ParseKeysAssignedValues (string text, char delimeter) {
    Dictionary<string, string> outDic = new Dictionary<string, string> ();
    string[] entries = text.Split (delimeter);
    for (int i=0; i<entries.Length; i++) {
      string entry = entries [i].Trim ();
      if (entry.Length == 0)
        continue;
      int idxEqual = entry.IndexOf ('=');
      if (idxEqual < 0) {
        outDic[entry] = string.Empty;
      } else {
        string key = entry.Substring (0, idxEqual).Trim ();
        string value = entry.Substring (idxEqual + 1).Trim ();              
        outDic [key] = value;
      }
    }
    return outDic;
  }

  /// <summary>
  /// valTag includes the leading '&lt;' and the '=', and the value runs to the first '&gt;' after
  /// the tag's start, so "&lt;CLAN_TAG=ABC&gt;" read with "&lt;CLAN_TAG=" gives "ABC".
  /// </summary>
  public static bool GetValueOfTag (string text, string valTag, out string outval) {
	outval = string.Empty;
	int tagStart = text.IndexOf (valTag);
	if (tagStart >= 0) {
	  int valStart = text.IndexOf ('>', tagStart);
	  if (valStart >= 0) {
		outval = text.Substring (tagStart + valTag.Length, valStart - (tagStart + valTag.Length));
		return true;
	  }
	}
	return false;
  }

  public static bool GetIntValueOfTag (string text, string valTag, out int outval) {
	outval = 0;
    int tagStart = text.IndexOf (valTag);
    if (tagStart >= 0) {
      int valStart = text.IndexOf ('>', tagStart);
      if (valStart >= 0) {
        string val = text.Substring (tagStart + valTag.Length, valStart - (tagStart + valTag.Length));
        // int.Parse throws on a value that is not a whole number, including an empty one.
        outval = int.Parse (val);
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// For "&lt;ERROR=BadMail#12&gt;", errorText is "BadMail" and errorExtCode is "12". If no '&gt;'
  /// follows the tag, errorText keeps the whole reply and the '#' split is applied to that.
  /// </summary>
  public static bool ParseErrorCode (string text, out string errorText, out string errorExtCode) {
    string ERRORtag = "<ERROR=";
    int errorStart = text.IndexOf (ERRORtag);
    if (errorStart < 0) {
      errorText = string.Empty;
      errorExtCode = string.Empty;
      return false;
    }
    errorText = text;
    errorExtCode = string.Empty;

    int closeTag = errorText.IndexOf ('>', errorStart);
    if (closeTag >= 0)
      errorText = errorText.Substring (errorStart + ERRORtag.Length, closeTag - (errorStart + ERRORtag.Length));
    int separator = errorText.IndexOf ('#');
    if (separator >= 0) {
      errorExtCode = errorText.Substring (separator+1);
      errorText = errorText.Substring (0, separator);
    }
    return true;
  }
  public static string GetUrlWithSecureProtocol (string url) {
	if (Platform.iOS || Platform.macOsStandalone || Platform.webGL) {
	  // https://
	  if (url.StartsWith ("https://", StringComparison.OrdinalIgnoreCase)) {
		return url;
	  } else if (url.StartsWith ("http://", StringComparison.OrdinalIgnoreCase)) {
		return "https://" + url.Substring (7);
	  } else {
		return "https://" + url;
	  }
	} else {
	  // http://
	 return  url;
	}
  }

  public static string GetWebGLUrlProxy (string url) {
	if (Platform.webGL) {
	  // in case of WebGL - connect proxypage - proxy+?url=myurle-scaped
	  int proto = url.IndexOf ("//");
	  // proto moves onto the second slash of "//", so the path search starts just past it: with
	  // "//" at index 5, proto becomes 6 and the search begins at 7. Without "//", proto is -1 and
	  // the search starts at 0.
	  if (proto >= 0)
		proto++;
	  int firstSlash = url.IndexOf ("/", proto + 1); // website name / everything up to first / 
	  if (firstSlash < 0)
		return url; // strange url - does not have a path
	  // Everything from the first path slash on is URL-escaped and passed as the url query
	  // parameter to WebGLProxy.php on the same host.
	  string proxyUrl = url.Substring(0, firstSlash) + "/WebGLProxy.php?url=" + WWW.EscapeURL (url.Substring (firstSlash));
	  return proxyUrl;
	}
    return url;
  }
  /// <summary>
  /// Random.Range with int bounds excludes the upper bound, so every index falls within the 36
  /// characters; a len of 0 gives an empty string.
  /// </summary>
  public static string GenRandomString (int len) {
    string pchars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    string rstr = string.Empty;
    for (int i = 0; i < len; i++)
      rstr += pchars [UnityEngine.Random.Range (0, pchars.Length)];
    return rstr;
  }

  public static string EncodeBase64 (string plain) {
    byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(plain);
    return System.Convert.ToBase64String(plainBytes);
  }
 
  public static string DecodeBase64 (string encoded) {
    // Convert.FromBase64String throws on text that is not valid Base64.
    byte[] encodedBytes = System.Convert.FromBase64String(encoded);
    return System.Text.Encoding.UTF8.GetString(encodedBytes, 0, encodedBytes.Length);
  }
}
