namespace Cryptography
{
    /// <summary>
    /// The key values with which the program's encrypted settings were made.
    /// </summary>
    public class CryptoSettings
    {
        public static string PassPhrase = "Wfc@CardPrint#Passbook";
        public static string SaltValue = "BocwSalt2026";
        public static string HashAlgorithm = "SHA256";
        public static int PasswordIterations = 1000;
        public static string InitVector = "Wfc7Pr1ntC4rd0IV";
        public static int KeySize = 256;
    }
}
