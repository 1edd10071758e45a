/*
 * Downloads one asset bundle on a throwaway GameObject, reports its progress each frame and hands
 * the finished WWW to a callback. Show creates the object and fills in its fields. Unity then runs
 * Start, which may clear the cache and then starts the download coroutine. Update forwards
 * progress until the coroutine clears funcLoading just before the finish callback runs. After that
 * callback returns, Close unloads the bundle and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SOLMEREN.Common.View
{
    public class ABLoader : MonoBehaviour
    {
        public delegate void FuncLoading(float progress);
        public delegate void FuncLoadFinish(WWW assetBundle);

        string url;
        int version;
        private FuncLoading funcLoading;
        private FuncLoadFinish funcLoadFinish;
        WWW ResLoader;
        /// <summary>
        /// Makes a loader object for this download; its Start begins it.
        /// </summary>
        public static void Show(string url, int version, FuncLoading funcLoading, FuncLoadFinish funcLoadFinish)
        {
            ABLoader loader = new GameObject("ABLoader").AddComponent<ABLoader>();
            loader.url = url;
            loader.version = version;
            loader.funcLoading = funcLoading;
            loader.funcLoadFinish = funcLoadFinish;
        }

        void Start()
        {
            // The cache is cleared only the first time this version pair is seen on the device;
            // the PlayerPrefs flag stops later runs from clearing it again.
            var key = string.Format("LoadedCfg_{0}_{1}", Res.VersionStr, Res.VerNumber);
            if (!PlayerPrefs.HasKey(key))
            {
                Caching.ClearCache();
                PlayerPrefs.SetInt(key, 1);
            }
            StartCoroutine(DownloadAssetBundle());
        }

        public IEnumerator DownloadAssetBundle()
        {
            ResLoader = WWW.LoadFromCacheOrDownload(url, version);
            yield return ResLoader;

            try
            {
                if(funcLoadFinish != null)
                {
                    funcLoading = null;
                    funcLoadFinish(ResLoader);
                }
            }
            finally
            {
                Close();
            }

        }

        void Update()
        {
            if(funcLoading != null)
                funcLoading(ResLoader.progress);
        }


        void Close()
        {
            if (ResLoader != null && ResLoader.assetBundle != null)
            {
                // Close runs in the finally block right after the finish callback, so the callback
                // must take what it needs from the bundle before it returns. Unload(false) keeps
                // objects already loaded from the bundle.
                ResLoader.assetBundle.Unload(false);
                ResLoader = null;
                Resources.UnloadUnusedAssets();
            }
            Destroy(gameObject);
        }
    }
}
