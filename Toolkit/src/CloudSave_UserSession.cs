/*
 * Holds the shared login and session state in static fields and converts account IDs to and from
 * short letter codes. The server coroutines read the credentials and session keys here, and the
 * login coroutine fills the account fields from its reply. clearUser forgets the player, while
 * clearUserAndSession also drops the session ID and key material. The UID helpers pack a 28-bit ID
 * with a 4-bit checksum, XOR the result with a fixed constant and write it in base 26 with the
 * letters A to Z.
 */
using System;
using UnityEngine;

//This script is here to simplify the parameters send over different scenes/game
public static class CloudSave_UserSession {
  static public string logged_email = string.Empty;
  static public string logged_password = string.Empty;
  static public uint logged_account_id = 0;
  static public string logged_player_name = string.Empty;
  static public string logged_clan_tag = string.Empty;
  static public uint logged_clan_id = 0;
  static public bool newsletter_agree = false;
  static public string add_sku_items = string.Empty;
  static public string add_player_gifts = string.Empty;
  static public string active_tournament_info = string.Empty;
  static public string active_tournament_info_saved = string.Empty; // the old tournament info - in case we lost the tournament during offline
  static public string active_challangesOfTheDay_info = string.Empty;
  static public bool cloudSaveReceived = false;
  static public string cloudSave = string.Empty;
  /// <summary>
  /// Stays at 1 minute until a login reply carries &lt;MIN_SAVE_DELAY=...&gt;.
  /// </summary>
  static public int minimumDelayBetweenSavesInMinutes = 1;
  static public bool everyCloudEnterLoginsToServer = false;
  static public string session_id = string.Empty;
  static public string publicModulus = string.Empty;
  static public string publicExponent = string.Empty;
  static public string AES_Key = string.Empty;
  static public string AES_IV = string.Empty;
  /// <summary>
  /// When encryption is off in CloudSave_Config, this returns true, so the coroutines shown never
  /// open a session; otherwise all four key strings must be non-empty.
  /// </summary>
  static public bool IsEncryptionEstablished () {
	if (!CloudSave_Config.useEncryption) // in case of WebGL, the HTTPS certificate should be signed by a known authority - don't need the encryption
	  return true;
	if (publicModulus.Equals(string.Empty) || publicExponent.Equals (string.Empty) || AES_Key.Equals (string.Empty) || AES_IV.Equals (string.Empty))
		return false;
	return true;
  }
  static public bool IsLoggedIn () {
    if (logged_email.Equals (string.Empty) || logged_password.Equals (string.Empty))
      return false;
    return true;
  }
  /// <summary>
  /// Clan ID and tag, the newsletter flag and the server-sent timing settings are left as they are.
  /// </summary>
  public static void clearUser () {
    logged_email = string.Empty;
    logged_password = string.Empty;
    logged_account_id = 0;
    logged_player_name = string.Empty;
    add_sku_items = string.Empty;
    add_player_gifts = string.Empty;
    active_tournament_info = string.Empty;
    active_tournament_info_saved = string.Empty;
    active_challangesOfTheDay_info = string.Empty;
    cloudSaveReceived = false;
    cloudSave = string.Empty;
  }
  public static void clearUserAndSession () {
    clearUser ();
    session_id = string.Empty;
    publicModulus = string.Empty;
    publicExponent = string.Empty;
    AES_Key = string.Empty;
    AES_IV = string.Empty;
  }
  static public string uidAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
  static public int uidLength = 7;
  /// <summary>
  /// Sums the decimal digits, taking 15 off the running sum whenever it exceeds 15, then XORs with
  /// 8 and keeps 4 bits. For 123 the sum is 6 and the checksum 14; for 99 the sum 18 drops to 3,
  /// giving 11.
  /// </summary>
  static public uint GetAccountIDChecksum (uint id) {
    if (id > 268435455) { //2^28-1
      Debug.LogError ("Account ID too big");
      return 0;
    }
    uint n = id;
    uint sumDigits = 0;
    while (n > 0) {
      uint digit = n % 10;
      n /= 10;
      sumDigits += digit;
      if (sumDigits > 15)
        sumDigits -= 15;
    }
    uint checksum = (sumDigits ^ 8) & 0x0F; //xor 8 to ensure even playe#1 and player#15 will not be like AAAAAAA directly
    return checksum;
  }
  /// <summary>
  /// Bits 0 to 27 hold the ID and bits 28 to 31 the checksum before the XOR;
  /// GetAccountIDFromStringUID undoes these steps in reverse order.
  /// </summary>
  static public uint GetUIDFromAccountID (uint id) {
    uint checksum = GetAccountIDChecksum (id);
    uint uid = id & 268435455; //2^28-1
    uid |= (checksum << 28);
    uid ^= 439795794;
    return uid;
  }
  static public string GetStringUIDFromAccountID (uint id) {
    uint num = GetUIDFromAccountID (id);
    string suid = string.Empty;
    // Writes the number in base 26, most significant letter first, with A as 0. Because 26^7
    // exceeds 2^32, any uint fits in seven letters, and shorter results are padded with leading A.
    while (num > 0) {
      char digit = uidAlphabet [(int)(num % uidAlphabet.Length)];
      suid = digit + suid;
      num /= (uint)uidAlphabet.Length;
    }
    while (suid.Length < uidLength) {
      char digit = uidAlphabet [0]; // the 0 digit - A
      suid = digit + suid;
    }
    if (suid.Length != uidLength) // should never happen
      Debug.LogError ("suid - invalid length");
    return suid;
  }
  static public bool GetAccountIDFromStringUID (string suid, out uint id) {
    id = 0;
    if (suid.Length != uidLength)
      return false;
    suid = suid.ToUpper (); // so lovecraft - > chaos protection       
    uint num = 0;
    for (int i = 0; i < uidLength; i++) {
      char digit = suid [i];
      int digitIndex = 0;
      for (; digitIndex < uidAlphabet.Length; digitIndex++)
        if (uidAlphabet [digitIndex] == digit)
          break;
      if (digitIndex == uidAlphabet.Length) // character not found
        return false;
      num = num * (uint)uidAlphabet.Length + (uint)digitIndex;
    }
    num ^= 439795794;
    uint outID = num & 268435455; //2^28-1
    uint checksum1 = (num >> 28) & 15;
    uint checksum2 = GetAccountIDChecksum (outID);
    // A code whose top 4 bits differ from the checksum of its lower 28 bits is rejected, and id
    // stays 0.
    if (checksum1 != checksum2)
      return false;
    id = outID;
    return true;
  }
}
