/*
 * Changes scenes through one static call that passes the name to SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {
    public static void LoadScene(string SceneName) {
        SceneManager.LoadScene(SceneName);
    }
}
