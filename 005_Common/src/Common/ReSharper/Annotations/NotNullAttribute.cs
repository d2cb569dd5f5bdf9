using System;

namespace Common.ReSharper.Annotations
{
    /// <summary>
    /// The value of the marked element is never null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
