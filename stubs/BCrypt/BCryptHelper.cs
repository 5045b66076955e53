// Stand-in for DevOne.Security.Cryptography.BCrypt (not served): the members ObmeRia's BCryptHelper calls,
// handed on to BCrypt.Net-Next.
namespace DevOne.Security.Cryptography.BCrypt
{
    public static class BCryptHelper
    {
        public static string HashPassword(string password, string salt)
        {
            return global::BCrypt.Net.BCrypt.HashPassword(password, salt);
        }

        public static string GenerateSalt()
        {
            return global::BCrypt.Net.BCrypt.GenerateSalt();
        }

        public static string GenerateSalt(int logRounds)
        {
            return global::BCrypt.Net.BCrypt.GenerateSalt(logRounds);
        }

        public static bool CheckPassword(string plaintext, string hashed)
        {
            return global::BCrypt.Net.BCrypt.Verify(plaintext, hashed);
        }
    }
}
