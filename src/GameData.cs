/*
 * Holds the game's tuning tables: upgrade curves, power per level, mini-dog abilities and star
 * goals are set in code, while Awake reads the locale texts and level rows from the Resources text
 * assets Locale and LevelData. A text's index is its line in Locale, and level N is at
 * LevelDataList[N-1].
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class GameData : MonoBehaviour {
    public const int PLZ_DO_NOT_EDIT_FREEGEM_FIRSTPLAY = 10;
    public const int PLZ_DO_NOT_EDIT_FREEGEM_FIRSTSHARE = 10;
    public const int PLZ_DO_NOT_EDIT_FREEGEM_SEEAD = 2;
    public const int PLZ_DO_NOT_EDIT_FREEGEM_SEEADCOMPLETE = 10;

    public class Locale {
        public List<string> LocaleText = new List<string>();
    }
    public List<Locale> LocaleList; //0 eng, 1 kor, 2 jpn, 3 cn

    public class LevelData {
        public int Level;
        public int BGType;
        public float FoodSpeed;
        public float FoodInteval;
        public float FoodRate;
        public int FoodType;
        public List<int> Mob;
        public int MobReward;
        public int MobHealth;
    }
    public List<LevelData> LevelDataList; //[0] is level 1

    public class FrontFoot {
        public List<float> Link;
        public List<float> LinkDef;
    }
    //index = upgrade level. Link: combo bonus, LinkDef: combo guard chance
    public FrontFoot FrontFootList = new FrontFoot {
        Link = new List<float> { 0f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1.0f },
        LinkDef = new List<float> { 0f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f }
    };

    //dog power at power level N (from 1)
    public List<int> PowerList = new List<int> { 0, 10, 12, 14, 17, 20, 24, 28, 33, 39, 46, 54, 63, 74, 87, 100,
        115, 132, 152, 175, 200, 230, 265, 305, 350, 400, 460, 530, 610, 700, 800 };

    public class MiniDog {
        public int AbilityType;
        public int AbilityPerLevel;
    }
    //0 power, 1 ghost speed, 2 coin, 3 hit range, 4 critical, 5 combo; thousandths
    public List<MiniDog> MiniDogList = new List<MiniDog> {
        new MiniDog { AbilityType = 0, AbilityPerLevel = 100 },
        new MiniDog { AbilityType = 1, AbilityPerLevel = -500 },
        new MiniDog { AbilityType = 2, AbilityPerLevel = 50 },
        new MiniDog { AbilityType = 3, AbilityPerLevel = 50 },
        new MiniDog { AbilityType = 4, AbilityPerLevel = 100 },
        new MiniDog { AbilityType = 5, AbilityPerLevel = 20 }
    };

    public class Star {
        public string Key;
        public List<int> Goal;
    }
    //a star a goal reached
    public List<Star> StarList = new List<Star> {
        new Star { Key = "djqwjrtmxp", Goal = new List<int> { 10, 50, 100 } }, //best level
        new Star { Key = "djqwjrrhfem", Goal = new List<int> { 1000, 10000, 100000 } }, //coins
        new Star { Key = "djqwjrzhaqh", Goal = new List<int> { 10, 50, 100 } }, //max combo
        new Star { Key = "djqwjrdbfud", Goal = new List<int> { 10, 100, 1000 } }, //ghosts
        new Star { Key = "djqwjrwhgdms", Goal = new List<int> { 100, 1000, 10000 } }, //food eaten
        new Star { Key = "djqwjrskQms", Goal = new List<int> { 50, 500, 5000 } }, //food smashed
        new Star { Key = "djqwjrvmfxka", Goal = new List<int> { 600, 3600, 36000 } } //play seconds
    };

    void Awake() {
        //a line a text, the languages split by tabs
        LocaleList = new List<Locale>();
        // Four language lists, one per tab-separated column.
        for(int i=0; i<4; i++) {
            LocaleList.Add(new Locale());
        }
        // Every line, blank ones too, adds one text to each language, so indices follow line
        // numbers from 0; a trailing newline adds one empty text.
        foreach(string Line in Resources.Load<TextAsset>("Locale").text.Split('\n')) {
            // Dropping the carriage return makes files with Windows line ends give the same texts.
            string[] Texts = Line.TrimEnd('\r').Split('\t');
            for(int i=0; i<4; i++) {
                // Missing columns become empty strings, keeping all four lists the same length.
                LocaleList[i].LocaleText.Add(i < Texts.Length ? Texts[i] : string.Empty);
            }
        }

        //a line a level
        LevelDataList = new List<LevelData>();
        foreach(string Line in Resources.Load<TextAsset>("LevelData").text.Split('\n')) {
            // Fields in order: BGType, FoodSpeed, FoodInteval, FoodRate, FoodType, MobReward,
            // MobHealth, then the mob ids.
            string[] V = Line.Trim().Split(',');
            // Short lines, such as a blank last line, are skipped.
            if(V.Length < 8) {
                continue;
            }
            LevelData LD = new LevelData();
            // Numbered by rows kept, so skipped lines leave no gap: the first valid row is level
            // 1.
            LD.Level = LevelDataList.Count + 1;
            LD.BGType = int.Parse(V[0]);
            // Invariant culture so "0.5" parses the same on a device whose locale uses a decimal
            // comma.
            LD.FoodSpeed = float.Parse(V[1], CultureInfo.InvariantCulture);
            LD.FoodInteval = float.Parse(V[2], CultureInfo.InvariantCulture);
            LD.FoodRate = float.Parse(V[3], CultureInfo.InvariantCulture);
            LD.FoodType = int.Parse(V[4]);
            LD.MobReward = int.Parse(V[5]);
            LD.MobHealth = int.Parse(V[6]);
            LD.Mob = new List<int>();
            // Mob ids are space-separated in the last field, so "300 301" gives [300, 301];
            // int.Parse throws on a non-number, which stops Awake.
            foreach(string Id in V[7].Split(' ')) {
                LD.Mob.Add(int.Parse(Id));
            }
            LevelDataList.Add(LD);
        }
    }
}
