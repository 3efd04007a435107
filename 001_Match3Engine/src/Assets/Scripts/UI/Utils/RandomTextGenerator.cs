/*
 * Builds strings of uppercase letters and digits, each character drawn independently from one
 * shared random generator.
 */
using System;
using System.Linq;
using Random = System.Random;


namespace Assets.Scripts.UI.Utils
{
    public class RandomTextGenerator
    {
        private static Random random = new Random();
        /// <summary>
        /// Zero length yields an empty string.
        /// </summary>
        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
                .Select(s => s[random.Next(s.Length)]).ToArray());
        }
    }
}
