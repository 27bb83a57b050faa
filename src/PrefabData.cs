/*
 * Prefab lists set in the editor; MainDog.InitDog copies animation libraries from DogList.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabData : MonoBehaviour {
    public List<GameObject> DogList;
    public List<GameObject> GoodProList;
    public List<GameObject> BadProjList;
    public List<GameObject> EnemyGOList;
}
