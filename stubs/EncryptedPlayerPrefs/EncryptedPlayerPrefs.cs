// Stand-in for the EncryptedPlayerPrefs plugin: each int is stored in PlayerPrefs with a checksum
// of key, value and a salt; a value whose checksum fails reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs {
	const string salt = "tactile local prefs";

	static string checksum(string key, int value){
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(key + "|" + value + "|" + salt));
		return Convert.ToHexString(hash);
	}

	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key + "_checksum", checksum(key, value));
	}

	public static int GetInt(string key, int default_value){
		int value = PlayerPrefs.GetInt(key, default_value);
		return PlayerPrefs.GetString(key + "_checksum", "") == checksum(key, value) ? value : default_value;
	}
}
