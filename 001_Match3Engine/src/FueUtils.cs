using System;

/// <summary>
/// This class unites different utilitary functions.
/// </summary>
public class FueUtils
{
    public FueUtils()
    {
    }

    /// <summary>
    /// Checks if required and absent flags presence in the specified value.
    /// </summary>
    /// <typeparam name="T">Enum type.</typeparam>
    /// <param name="val">Value to check for presence in the binary format.</param>
    /// <param name="required">Required flag.</param>
    /// <param name="absent">Absent flag.</param>
    /// <returns>True if required flags are set and absent flags are not set, false otherwise.</returns>
    public static bool CheckFUEFlags<T>(int val, T required, T absent)
        where T : struct
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        T type = (T)(object)val;
        int req = Convert.ToInt32(required);
        int serv = Convert.ToInt32(type);
        int abs = Convert.ToInt32(absent);

        if ((serv & req) != req || (~serv & abs) != abs)
        {
            return false;
        }

        return true;
    }
}
