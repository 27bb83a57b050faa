/*
 * Works out the dog's attack from values in SecurityPlayerPrefs. The saved power level picks an
 * entry of PowerList, and owned mini dogs of ability type 0 add a per-mille bonus on top.
 */
using UnityEngine;

public static class MiniDogManager {
    public static int GetFusionMiniDogIdx(int DogIdx) {
        return SecurityPlayerPrefs.GetInt("FusionDog" + DogIdx, -1);
    }

    //보유한 미니독 능력치 합 (1/1000 단위)
    public static int GetTotalMiniDogAbility(int Type, GameData MyGameData) {
        int Total = 0;
        for(int i=0; i<MyGameData.MiniDogList.Count; i++) {
            if(MyGameData.MiniDogList[i].AbilityType == Type) {
                // An unowned mini dog reads level 0 and adds nothing.
                Total += SecurityPlayerPrefs.GetInt("MiniDog" + i, 0) * MyGameData.MiniDogList[i].AbilityPerLevel;
            }
        }
        return Total;
    }

    //파워 레벨의 공격력 + 미니독 파워 보너스(1/1000 단위 비율)
    public static int GetDogPower(GameData MyGameData) {
        // Which key holds the level depends on whether the "Dog" setting is 1.
        string Key = SecurityPlayerPrefs.GetInt("Dog", 0) == 1 ? "PowerLack" : "vkdnjfpqpf";
        // An out-of-range stored level is clamped into the list, and a missing key reads as level
        // 1.
        int Level = Mathf.Clamp(SecurityPlayerPrefs.GetInt(Key, 1), 0, MyGameData.PowerList.Count - 1);
        int Power = MyGameData.PowerList[Level];
        // Example: Power 200 with a bonus total of 150 gives 200 + 200*150/1000 = 230. Integer
        // division drops any fraction.
        return Power + Power * GetTotalMiniDogAbility(0, MyGameData) / 1000;
    }
}
