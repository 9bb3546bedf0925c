using System;
using GarreRa;
using System.Windows.Forms.VisualStyles;

/// <summary>
/// Behaves like GarreRa.Gain.EnumTool&lt;T&gt;. Positions follow Enum.GetValues, which orders by
/// underlying value, not declaration order.
/// </summary>
public class EnumTool<T>
{
    // Returns the position of value among the values defined by enum T, or -1 if absent.
    public static int GetIndexOfEnumValue(T value)
    {
        Type type = typeof(T);
        if (!type.IsEnum)
            throw new ArgumentException("'type' must be of an enum type.");

        Array allenumValues = Enum.GetValues(typeof(T));
        int counter = 0;
        foreach (object enumValue in allenumValues)
        {
            // When several names share one value, the first position is returned.
            if (((T)enumValue).Equals(value))
                return counter;
            counter += 1;
        }
        return -1;
    }
}

namespace GarreRa.Gain
{
    /// <summary>
    /// Inside GarreRa.Gain this type hides the global EnumTool&lt;T&gt;.
    /// </summary>
    public class EnumTool<T>
    {
        // Position of value in the defined values of enum T, -1 when it is not defined.
        public static int GetIndexOfEnumValue(T value)
        {
            if (!typeof(T).IsEnum)
                throw new ArgumentException("'type' must be of an enum type.");

            int position = 0;
            foreach (T item in Enum.GetValues(typeof(T)))
            {
                if (item.Equals(value))
                    return position;
                position++;
            }
            return -1;
        }
    }
}
