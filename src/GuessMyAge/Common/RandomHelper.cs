/*
 * Random int in [0, max), seeded anew per call from a GUID hash.
 */
using System;

namespace GuessMyAge.Common
{
    public class RandomHelper
    {
         public static int GetInt(int max)
         {
             return new Random(Guid.NewGuid().ToString().GetHashCode()).Next(max);
         }
    }
}
