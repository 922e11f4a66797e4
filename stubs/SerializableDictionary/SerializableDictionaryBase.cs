// Stand-in of RotaryHeart.Lib.SerializableDictionary (SerializableDictionaryBase<TKey, TValue>): an inspector-filled dictionary, here a plain Dictionary.
using System;
using System.Collections.Generic;

namespace RotaryHeart.Lib.SerializableDictionary
{
    [Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public SerializableDictionaryBase() { }
    }
}
