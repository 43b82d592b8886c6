/*
 * Keeps a list of reward-ad adaptors, sets them up, and shows an ad from one of them picked at
 * random among those that are ready. AddAdaptor chains additions. Init initializes each adaptor,
 * gives it a completeDelegate that raises adRewardEvent with "REWARDED" and the adaptor's ad name,
 * and starts its first load. Show runs a weighted lottery over the ready adaptors and plays the
 * winner, so at least one adaptor must be ready; IsReadyAny tells whether one is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Pririmex
{
    [Serializable]
    public class AdRewardEvent : UnityEvent<String, String>
    {

    }

    /// <summary>
    /// 報酬アドを出す人。
    /// </summary>
    public class AdRewardControler : MonoBehaviour
    {

        private List<AdRewardAdaptor> adRewardAdaptors;

        public AdRewardEvent adRewardEvent;

        /// <summary>
        /// The list is created at construction, so AddAdaptor works as soon as the component
        /// exists.
        /// </summary>
        public AdRewardControler()
        {
            adRewardAdaptors = new List<AdRewardAdaptor>();
        }

        /// <summary>
        /// アダプターの追加
        /// </summary>
        /// <param name="adaptor">追加するアダプター</param>
        /// <returns>このインスタンス</returns>
        public AdRewardControler AddAdaptor(AdRewardAdaptor adaptor)
        {
            adRewardAdaptors.Add(adaptor);
            return this;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            Debug.Log("[AdRewardControler] Init Start");
            // The loop runs over a copy because the catch removes the failing adaptor from the
            // list, and changing a List while enumerating it throws.
            foreach (AdRewardAdaptor adaptor in adRewardAdaptors.ToArray())
            {
                // Each adaptor is set up in its own try, so one network failing does not stop the
                // rest. The failed one leaves the list.
                try
                {
                    adaptor.Initalize();
                    string key = adaptor.GetRemoteConfigKey();
                    // The lambda captures this iteration's key and adaptor, so each adaptor
                    // reports its own name.
                    AdRewardAdaptor.CompleteDelegate complete = (AdRewardAdaptor.Result result) =>
                    {
                        Debug.Log("[AdReward] completeDelegate key = " + key + " result = " + result);
                        adRewardEvent.Invoke("REWARDED", adaptor.GetAdName());
                    };

                    adaptor.completeDelegate = complete;
                    adaptor.Prepare();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    adRewardAdaptors.Remove(adaptor);
                }
            }
            Debug.Log("[AdRewardControler] Init End");
        }

        /// <summary>
        /// アドを表示する
        /// </summary>
        public void Show()
        {
            Debug.Log("[AdRewardControler] Show Start");
            AdRewardAdaptor used = doLot();
            used.Show();             //表示担当
            Debug.Log("[AdRewardControler] Show End " + used.GetType().Name);
        }

        /// <summary>
        /// 表示準備が終わったアドがあるかチェック
        /// </summary>
        /// <returns>trueの場合、表示準備が終わったアドがある</returns>
        public bool IsReadyAny()
        {
            bool ret = false;
            // There is no early exit, so every adaptor's IsReady runs and logs, even after one has
            // already returned true.
            foreach (AdRewardAdaptor adaptor in adRewardAdaptors)
            {
                if (adaptor.IsReady())
                {
                    ret = true;
                }
            }
            Debug.Log("[AdRewardControler] IsReadyAny ret = " + ret);
            return ret;
        }

        /// <summary>
        /// アダプタをくじ引きする
        /// </summary>
        /// <returns>アダプター</returns>
        private AdRewardAdaptor doLot()
        {

            Dictionary<string, int> lotTbl = new Dictionary<string, int>();
            int lotSum = 0;
            foreach (AdRewardAdaptor adaptor in adRewardAdaptors)
            {
                string key = adaptor.GetRemoteConfigKey();
                // Every weight is 1, so the check below passes for each ready adaptor and all
                // ready adaptors get an equal chance.
                int weight = 1;

                if (adaptor.IsReady() && 0 < weight)
                {
                    // Dictionary.Add throws on a repeated key, so two ready adaptors must not
                    // share a remote config key.
                    lotTbl.Add(key, weight);
                    lotSum += weight;
                }
            }

            Debug.Log("lot sum = " + lotSum + " count = " + adRewardAdaptors.Count);
            System.Random rnd = new System.Random((int)DateTime.Now.Ticks);
            // Next(lotSum) returns a value from 0 to lotSum minus 1. For example, with three ready
            // adaptors lotSum is 3, and a draw of 2 falls in the range [2,3) of the third key.
            int lotCount = rnd.Next(lotSum);
            Debug.Log("doLot result = " + lotCount);

            int wk = 0;
            string hit = null;
            // Each key owns the range from wk up to, but not including, wk plus its weight, so the
            // ranges tile 0 to lotSum without gaps.
            foreach (string key in lotTbl.Keys)
            {
                int weitht = lotTbl[key];
                int next = wk + weitht;
                if (wk <= lotCount && lotCount < next)
                {
                    hit = key;
                    break;
                }
                wk = next;
            }

            Debug.Log("doLot hit = " + hit + " rate is " + lotTbl[hit] + "/" + lotSum);
            // The first adaptor whose key equals the winning key is returned.
            AdRewardAdaptor ad = adRewardAdaptors.Find(entry =>
            {
                if (entry.GetRemoteConfigKey().Equals(hit))
                {
                    return true;
                }
                return false;
            });
            return ad;
        }
    }
}
