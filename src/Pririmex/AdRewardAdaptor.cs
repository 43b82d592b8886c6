/*
 * Base class for one rewarded-video network. A controller calls Initalize, Prepare, IsReady and
 * Show on it, and a subclass reports an earned reward through completeDelegate. The defaults here
 * do nothing, return null names and report not ready.
 */
using UnityEngine;

namespace Pririmex
{
    public class AdRewardAdaptor : MonoBehaviour
    {
        public enum Result
        {
            REWARDED,
        }

        public delegate void CompleteDelegate(Result result);

        public CompleteDelegate completeDelegate;

        public virtual string GetAdName()
        {
            return null;
        }

        public virtual string GetRemoteConfigKey()
        {
            return null;
        }

        public virtual void Initalize()
        {

        }

        public virtual bool IsReady()
        {
            return false;
        }

        public virtual void Prepare()
        {

        }

        public virtual void Show()
        {

        }
    }
}
