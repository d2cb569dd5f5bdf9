/*
 * Contract turning a variant into a string and parsing it back, with a success flag.
 */
namespace Toggling.Experiments
{
    public interface IVariantsStringConverter<TVariant>
    {
        string ToString(TVariant value);
        bool TryParseString(string value, out TVariant result);
    }
}
