using System;

namespace SplitTesting
{
    /// <summary>
    /// Marks code that goes away together with the given split test.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShouldBeRemovedWithExperimentAttribute : Attribute
    {
        public ShouldBeRemovedWithExperimentAttribute(Type experiment)
        {
            Experiment = experiment;
        }

        public Type Experiment { get; }
    }
}
