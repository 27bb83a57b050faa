using UnityEngine;

public class MainScene : MonoBehaviour {
    private static readonly string[] LangNames = { "en", "ko", "ja", "zh" }; //0 eng, 1 kor, 2 jpn, 3 cn

    // this app's store page in that language
    public static string GetAppLink(int LangCode) {
        return "https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=" + LangNames[LangCode];
    }
}
