/*
 * Thin static pass-through to the DevOne BCrypt library: hash a password with a given salt, make a
 * salt with the default or a chosen cost, and check a plaintext against a stored hash.
 */
namespace ObmeRia.Helpers.Crypto
{
    public abstract class BCryptHelper
    {
        static public string HashPassword(string password, string salt)
        {
            return DevOne.Security.Cryptography.BCrypt.BCryptHelper.HashPassword(password, salt);
        }

        static public string GenerateSalt()
        {
            return DevOne.Security.Cryptography.BCrypt.BCryptHelper.GenerateSalt();
        }

        /// <summary>
        /// logRounds is the bcrypt cost as a power of two, so each step up doubles the hashing
        /// work.
        /// </summary>
        static public string GenerateSalt(int logRounds)
        {
            return DevOne.Security.Cryptography.BCrypt.BCryptHelper.GenerateSalt(logRounds);
        }

        /// <summary>
        /// The salt and cost are read back from hashed, so the plaintext is hashed the same way and
        /// the two results are compared.
        /// </summary>
        static public bool Check(string plaintext, string hashed)
        {
            return DevOne.Security.Cryptography.BCrypt.BCryptHelper.CheckPassword(plaintext, hashed);
        }
    }
}
