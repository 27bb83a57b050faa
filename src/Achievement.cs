/// <summary>
/// Counts stars and unlocks dog motions from them. CalcTotalStar adds one star for each goal in
/// StarList that the stored record for its key reaches: a record of 60 against goals 10, 50, 100
/// gives 2. It saves the total under "tmxk", which CalcMotion reads, so CalcMotion must run after
/// it to unlock each motion of the current dog whose MotionStar threshold the total reaches.
/// </summary>
public static class Achievement {
    //모션 개방에 필요한 별 수
    static int[] MotionStar = { 0, 2, 4, 6, 9, 12, 15, 20 };

    public static int CalcTotalStar(GameData MyGameData) {
        int Total = 0;
        for(int i=0; i<MyGameData.StarList.Count; i++) {
            int Record = SecurityPlayerPrefs.GetInt(MyGameData.StarList[i].Key, 0);
            for(int j=0; j<MyGameData.StarList[i].Goal.Count; j++) {
                if(Record >= MyGameData.StarList[i].Goal[j]) {
                    Total++;
                }
            }
        }
        SecurityPlayerPrefs.SetInt("tmxk", Total);
        return Total;
    }

    public static void CalcMotion() {
        int DogIdx = SecurityPlayerPrefs.GetInt("Dog", 0);
        int Star = SecurityPlayerPrefs.GetInt("tmxk", 0);
        for(int i=0; i<MotionStar.Length; i++) {
            if(Star >= MotionStar[i]) {
                SecurityPlayerPrefs.SetInt("Motion" + DogIdx + "_" + i, 1);
            }
        }
    }
}
