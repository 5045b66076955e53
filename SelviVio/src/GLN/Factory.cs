using SelviVio;

namespace SelviVio.GLN
{
    public static class Factory
    {
        /// <summary>
        /// Hvis gln er tom, returneres null
        /// </summary>
        /// <param name="gln"></param>
        /// <returns></returns>
        public static IGLN Create(string gln)
        {
            if (string.IsNullOrEmpty(gln))
            {
                return null;
            }

            return new GLN(gln);
        }
    }
}
