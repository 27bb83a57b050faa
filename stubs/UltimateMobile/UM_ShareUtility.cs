// Stand-in for Ultimate Mobile's UM_ShareUtility: records the last share instead of opening a share sheet.
using UnityEngine;

public static class UM_ShareUtility {
    public static string LastWhere, LastMessage, LastImageSize;

    public static void ShareMedia(string caption, string message, Texture2D texture) {
        Record("Media", message, texture);
    }

    public static void FacebookShare(string message, Texture2D texture) {
        Record("Facebook", message, texture);
    }

    public static void TwitterShare(string message, Texture2D texture) {
        Record("Twitter", message, texture);
    }

    static void Record(string where, string message, Texture2D texture) {
        LastWhere = where;
        LastMessage = message;
        LastImageSize = texture.width + "x" + texture.height;
    }
}
