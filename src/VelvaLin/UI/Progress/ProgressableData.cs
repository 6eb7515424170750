using System;
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
    /// <summary>Values a Progressor shows, kept as an asset that what changes them can share; the Progressor reads them on Renew.</summary>
    public abstract class ProgressableData : ScriptableObject
    {
        public abstract float MaxValue { get; }
        public abstract float CurrentValue { get; }
    }

    public class NumberProgressableData<T> : ProgressableData
    {
        public NumberData<T> Data = new NumberData<T>();

        public override float MaxValue => Convert.ToSingle(Data.maxValue);
        public override float CurrentValue => Convert.ToSingle(Data.currentValue);
    }

    [Serializable]
    public class NumberData<T>
    {
        public T defaultValue;
        public T maxValue;
        public T currentValue;
    }
}
