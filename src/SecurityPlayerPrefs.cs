using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

// Settings kept as "value:check"; check = first 8 hex chars of SHA256(key + value). A failed check reads as the default.
public static class SecurityPlayerPrefs {
    public static int GetInt(string key, int defaultValue = 0) {
        string[] Parts = PlayerPrefs.GetString(key, string.Empty).Split(':');
        int Value;
        if(Parts.Length == 2 && int.TryParse(Parts[0], out Value) && Parts[1] == Check(key, Parts[0])) {
            return Value;
        }
        return defaultValue;
    }

    public static void SetInt(string key, int value) {
        string Text = value.ToString();
        PlayerPrefs.SetString(key, Text + ":" + Check(key, Text));
    }

    public static void Save() {
        PlayerPrefs.Save();
    }

    private static string Check(string key, string value) {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + value)), 0, 4);
    }
}
