using System;

namespace Common.ReSharper.Annotations
{
    /// <summary>
    /// The value of the marked element may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
