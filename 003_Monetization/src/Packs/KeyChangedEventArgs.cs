/*
 * Carries the key string a key-entry event reports to its subscribers.
 */
using System;

namespace Monetization.Packs
{
    public class KeyChangedEventArgs : EventArgs
    {
        public KeyChangedEventArgs(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
