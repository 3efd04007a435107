// Stand-in for the Unity engine's assertions (UnityEngine.Assertions): a failed check throws
// AssertionException, as the engine does when assertions raise exceptions.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    /// <summary>
    /// Unlike Unity, whose Assert methods are compiled only where UNITY_ASSERTIONS is defined (the
    /// editor and development builds), these checks always run, in every build.
    /// </summary>
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition) throw new AssertionException("Value was False", message);
        }

        public static void IsFalse(bool condition, string message = null)
        {
            if (condition) throw new AssertionException("Value was True", message);
        }

        public static void IsNull(object value, string message = null)
        {
            if (!IsNullValue(value)) throw new AssertionException("Value was not Null", message);
        }

        public static void IsNotNull(object value, string message = null)
        {
            if (IsNullValue(value)) throw new AssertionException("Value was Null", message);
        }

        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual))
                throw new AssertionException("Values are not equal. Expected: " + expected + " == " + actual, message);
        }

        public static void AreNotEqual<T>(T expected, T actual, string message = null)
        {
            if (EqualityComparer<T>.Default.Equals(expected, actual))
                throw new AssertionException("Values are equal. Expected: " + expected + " != " + actual, message);
        }

        // An engine object that was destroyed counts as null, as the engine's own comparison says.
        private static bool IsNullValue(object value)
        {
            var o = value as Object;
            return value == null || (o != null && o == null);
        }
    }

    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage)
            : base(string.IsNullOrEmpty(userMessage) ? message : message + "\n" + userMessage) { }
    }
}
