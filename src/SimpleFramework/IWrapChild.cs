using UnityEngine;

namespace SimpleFramework {
    /// <summary>
    /// A row of a recycling list, filled with one data object.
    /// </summary>
    public abstract class IWrapChild : MonoBehaviour {
        public abstract void InitData(object data);
    }
}
