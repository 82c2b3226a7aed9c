// Stand-in for UnityEngine.Serialization (not Unity itself): a field's former name, also accepted in prefabs.
using System;

namespace UnityEngine.Serialization;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class FormerlySerializedAsAttribute : Attribute {
    public string oldName { get; }
    public FormerlySerializedAsAttribute(string oldName) => this.oldName = oldName;
}
