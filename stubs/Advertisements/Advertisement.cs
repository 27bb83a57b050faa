// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready, ads answer on the next frame.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static bool isInitialized { get; private set; }
        public static ShowResult? NextResult;
        public static ShowResult? LastResult;

        public static void Initialize(string gameId, bool testMode = false) {
            isInitialized = true;
        }

        public static bool IsReady() {
            return isInitialized;
        }

        /// <summary>
        /// Any placement is ready once Initialize has run; Unity Ads checks each placement's loaded
        /// ad.
        /// </summary>
        public static bool IsReady(string placementId) {
            return isInitialized;
        }

        /// <summary>
        /// No ad is shown; a frame later the callback gets NextResult, or Finished.
        /// </summary>
        public static void Show(string placementId, ShowOptions options) {
            new GameObject("AdAnswer").AddComponent<AdAnswer>().Callback = options.resultCallback;
        }

        public static class Banner {
            public static bool isShowing { get; private set; }

            public static void Show(string placementId) {
                isShowing = true;
            }

            public static void Hide() {
                isShowing = false;
            }
        }
    }

    // answers a Show on its first frame, then goes
    class AdAnswer : MonoBehaviour {
        public Action<ShowResult> Callback;

        void Start() {
            ShowResult res = Advertisement.NextResult ?? ShowResult.Finished;
            Advertisement.NextResult = null;
            Advertisement.LastResult = res;
            Destroy(gameObject);
            if(Callback != null) Callback(res);
        }
    }
}
