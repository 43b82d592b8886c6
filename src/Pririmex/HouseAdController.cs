/*
 * Loads the "HouseAd" scene additively in the background and holds it back until Show is called.
 * LoadAsync starts the load with scene activation turned off. Show turns activation on, and the
 * coroutine then passes adId and storeUrl to the HouseAdManager found in the loaded scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pririmex
{
    public class HouseAdController : MonoBehaviour
    {

        private AsyncOperation _async;

        public void LoadAsync(string adId, string storeUrl)
        {
            StartCoroutine(invokeActionOnloadScene("HouseAd", () =>
            {
                Pririmex.Ads.HouseAdManager manager = GameObject.FindObjectOfType<Pririmex.Ads.HouseAdManager>();
                manager.setParam(adId, storeUrl);
            }));
        }

        private IEnumerator invokeActionOnloadScene(string sceneName, System.Action onLoad)
        {
            _async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            // With activation off, the operation does not finish, so the yield below waits until
            // Show sets allowSceneActivation; only then does onLoad run and find the manager.
            _async.allowSceneActivation = false;

            yield return _async;

            onLoad();    
        }

        public void Show()
        {
            // Calling Show before LoadAsync does nothing, because _async is still null.
            if (_async != null)
            {
                Debug.Log("HouseAd Show");
                _async.allowSceneActivation = true;
            }
        }

        public bool IsValid()
        {
            // Reports whether a scene named "HouseAd" is currently loaded.
            return SceneManager.GetSceneByName("HouseAd").IsValid();
        }

        public void Unload()
        {
            SceneManager.UnloadScene("HouseAd");
        }
    }
}
