namespace Common.Tools
{
    /// <summary>
    /// What the licence checker found out about a key. A key that holds '@' is an e-mail
    /// address, not a key.
    /// </summary>
    public class KeyValidationResult
    {
        public KeyValidationResult(bool isKeyValid, bool isKeyActivatedOnOtherPc, string key, bool isKeyBlackListed, bool isKeyExpired, bool canReactivate)
        {
            IsKeyValid = isKeyValid;
            IsKeyActivatedOnOtherPc = isKeyActivatedOnOtherPc;
            Key = key;
            IsKeyBlackListed = isKeyBlackListed;
            IsKeyExpired = isKeyExpired;
            CanReactivate = canReactivate;
        }

        public bool IsKeyValid { get; }
        public bool IsKeyActivatedOnOtherPc { get; }
        public string Key { get; }
        public bool IsKeyBlackListed { get; }
        public bool IsKeyExpired { get; }
        public bool CanReactivate { get; }
        public bool IsMail => Key != null && Key.Contains("@");
    }
}
