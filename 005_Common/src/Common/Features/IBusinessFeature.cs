namespace Common.Features
{
    /// <summary>
    /// A condition of the business that the program decides. Handed in by the program.
    /// </summary>
    public interface IBusinessFeature
    {
        bool IsApplicable();
    }
}
