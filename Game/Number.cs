/*
 * Stores large or small values as a float mantissa plus a base-ten exponent kept at a multiple of
 * three. The constructor normalizes any double into that form, and implicit conversions let code
 * mix Number and double freely. ExtractDouble rebuilds the double from power-of-ten tables built
 * once in the static constructor. ToString looks up a NumberPostFix suffix whose integer value
 * equals the exponent.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Number
{
    public float SerializedRealPart;
    public int SerializedOrderPart;

    public static Number Zero
    {
        // A new instance is built on every read.
        get { return new Number(0, 0); }
    }

    static double[] PowersOfTenNegative;

    static double[] PowersOfTenPositive;

    static Dictionary<int, NumberPostFix> mSuffixes;

    static Number()
    {
        mSuffixes = new Dictionary<int, NumberPostFix>();
        foreach (NumberPostFix c in Enum.GetValues(typeof(NumberPostFix)))
        {
            // Keys each enum value by its integer, so suffix lookups go by exponent.
            mSuffixes[(int)c] = c;
        }

        PowersOfTenNegative = new double[308];
        PowersOfTenPositive = new double[308];

        for (int i = 0; i < 308; i++)
        {
            // The tables cover 10^0 through 10^307, near the edge of the double range.
            PowersOfTenPositive[i] = Math.Pow(10, i);
            PowersOfTenNegative[i] = Math.Pow(10, -i);
        }
    }

    public Number(double real, int power)
    {
        bool isNegative = false;
        if (real < 0)
        {
            real = -real;
            isNegative = true;
        }

        int order = 0;

        if (real == 0)
        {
            power = 0;
        }
        //too big
        else if (real > 1)
        {
            while (order < PowersOfTenPositive.Length - 1 && real > PowersOfTenPositive[order]) order++;
            // Values above 1 are scaled into the range (0.1, 1], for example 12345 becomes 0.12345
            // with order 5.
            real *= PowersOfTenNegative[order];
        }
        //too small
        else if (real < 1)
        {
            while (-order < PowersOfTenNegative.Length - 1 && real < PowersOfTenNegative[-order]) order--;
            real *= PowersOfTenPositive[-order];
        }

        // C# remainder keeps the dividend's sign, so offset is -2 to 2, and shifting by it leaves
        // an exponent that is a multiple of three. For 12345, offset 2 turns 0.12345 into 12.345
        // with power 3. For 0.05, the loop gives 5 at order -2, offset -2 yields 0.05 with power
        // 0, and the step below makes that 50 with power -3.
        int offset = ((order + power) % 3);
        real *= offset > 0 ? PowersOfTenPositive[offset] : PowersOfTenNegative[-offset];
        power = (order + power) - offset;

        //Rounding lower since is not multiple of 3
        if (real < 1)
        {
            real *= 1000;
            power -= 3;
        }

        if (isNegative)
            real = -real;

        // The mantissa is kept as a float, so about seven significant digits remain.
        SerializedRealPart = (float)real;
        SerializedOrderPart = power;
    }

    static double ExtractDouble(float real, int order)
    {
        if (order == 0) return real;
        // Exponents beyond the tables clamp: very small ones give 0, very large ones use 10^307.
        if (order <= -PowersOfTenNegative.Length) return 0;
        if (order >= PowersOfTenPositive.Length) return real * PowersOfTenPositive[PowersOfTenPositive.Length - 1];
        if (order > 0) return real * PowersOfTenPositive[order];
        return real * PowersOfTenNegative[-order];
    }

    public static implicit operator double(Number num)
    {
        return ExtractDouble(num.SerializedRealPart, num.SerializedOrderPart);
    }

    public static implicit operator Number(double value)
    {
        return new Number(value, 0);
    }

    static string GetThreeDigitRealString(double value)
    {
        // split the double to it's floating and decimal points
        // if there's no float endpoint, return this value
        // otherwise return first 3(including the dot) decimal point and only these three digits if they are not zero
        // if the last digit was a dot (.), return only the part before the dot

        string valueString = value + "";
        int floatingPoint = valueString.IndexOf('.');
        if (floatingPoint == -1)
            return valueString;

        // Keeps at most two digits after the dot, truncating rather than rounding, then drops
        // trailing zeros and a bare dot. So 12.345 gives "12.34", 12.50 gives "12.5" and 12.05
        // stays "12.05".
        int endpoint = Math.Min(valueString.Length - 1, floatingPoint + 2);
        while (endpoint > floatingPoint && valueString[endpoint] == '0')
        {
            endpoint--;
        }
        if (valueString[endpoint] == '.')
        {
            endpoint--;
        }
        return valueString.Substring(0, endpoint + 1);
    }

    public string RealPartString
    {
        get { return GetThreeDigitRealString(SerializedRealPart); }
    }

    public override string ToString()
    {
        // Exponents below -3 print as "0". At -3 the plain decimal prints, so 50 with exponent -3
        // shows "0.05".
        if (SerializedOrderPart < -3)
            return "0";
        else if (SerializedOrderPart == -3)
            return GetThreeDigitRealString(ExtractDouble(SerializedRealPart, SerializedOrderPart));
        if (SerializedOrderPart == 0)
            return RealPartString;
        // With no matching suffix, the mantissa prints with six decimals followed by the exponent,
        // such as "1.500000 e300".
        return mSuffixes.ContainsKey(SerializedOrderPart) ? string.Format("{0} {1}", RealPartString, mSuffixes[SerializedOrderPart]) : string.Format("{0:0.000000} e{1}", SerializedRealPart, SerializedOrderPart);
    }

    public static string ToString(double value)
    {
        return ((Number)value).ToString();
    }

    public static string Serialize(double value)
    {
        Number number = value;
        // Invariant culture keeps a dot as the decimal point, so the comma separator stays
        // unambiguous: 12345 serializes as "12.345,3".
        return number.SerializedRealPart.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + number.SerializedOrderPart;
    }

    public static double Deserialize(string token)
    {
        try
        {
            string[] data = token.Split(',');
            var value = double.Parse(data[0], System.Globalization.CultureInfo.InvariantCulture);
            var order = int.Parse(data[1]);
            // The result is a plain double rebuilt from the two parts. A missing comma or
            // unparsable text is logged and yields 0.
            return value * Math.Pow(10, order);
        }
        catch (Exception e)
        {
            Log.e(e);
            return 0;
        }
    }

}
