/*
 * A serializable UnityEvent carrying one string, so that listeners can be assigned in the
 * Inspector.
 */
using System;
using UnityEngine.Events;

namespace Pririmex
{
    [Serializable]
    public class RemoteConfigEvent : UnityEvent<String>
    {

    }
}
