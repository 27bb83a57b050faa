using UnityEngine;

// one motion button of the Field scene
public class Motion : MonoBehaviour {
    public int MotionIdx;
    public GameObject NameText;
    public GameObject LockIcon;
    public GameObject MyDog;
    public FieldScene MyFieldScene;

    private bool bUnlocked;

    // unlocked by Achievement.CalcMotion
    public void Init(int DogIdx, bool bChangedDog, bool bPlayEffect) {
        NameText.GetComponent<UILabel>().text = MyFieldScene.GetLocaleText(141 + 2 * MotionIdx);
        bUnlocked = SecurityPlayerPrefs.GetInt("Motion" + DogIdx + "_" + MotionIdx, 0) == 1;
        LockIcon.SetActive(!bUnlocked);
    }

    // wired to this object's UIButton
    public void OnClick() {
        if(bUnlocked) {
            MyDog.GetComponent<MainDog>().PlayMotion(MotionIdx);
        }
    }
}
