using UnityEngine;

namespace ThemeManagement.Owners
{
    /// <summary>
    /// 持有者抽象类
    /// </summary>
    /// <typeparam name="TValue">类型参数</typeparam>
    public abstract class Owner<TValue> : MonoBehaviour, IOwner<TValue>
    {
        /// <inheritdoc cref="IOwner{TValue}.Value"/>
        public abstract TValue Value { get; set; }
    }
}
