using System;

namespace PoshBoard.PowerShell
{
    static class RandomGenerator
    {
        static private Random rnd;

        static RandomGenerator()
        {
            rnd = new Random();
        }

        /// <summary>
        /// Returns 0 to 999,999,999 from one shared generator, seeded once in the static
        /// constructor.
        /// </summary>
        static public int NextValue()
        {
            return rnd.Next(1000000000);
        }
    }
}
