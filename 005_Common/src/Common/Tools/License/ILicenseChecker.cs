namespace Common.Tools.License
{
    /// <summary>
    /// Checks a key with the licence service. Handed in by the program.
    /// </summary>
    public interface ILicenseChecker
    {
        KeyValidationResult CheckKey(string key, bool activate);
    }
}
