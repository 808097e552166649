/*
 * Generic helpers that list every value of an enum type or parse a name into one.
 */
using System.Linq;

public static class Enums
{
    public static T[] ValuesOf<T>()
    {
        return System.Enum.GetValues(typeof(T)).Cast<T>().ToArray();
    }

    public static T Parse<T>(string value)
    {
        return (T)System.Enum.Parse(typeof(T), value);
    }
}
