using System;

namespace GarreRa.Gain
{
	public class GainValue:IConvertible,IComparable, ICloneable
	{
		private GainValueE mGainValue;
		public GainValue(GainValueE g)
		{
			mGainValue = g;
		}
		public object Clone()
		{
			return new GainValue(mGainValue);
		}
		/// <summary>
		/// The number is cast straight to the enum without a range check, so an undeclared value
		/// can be stored.
		/// </summary>
		public GainValue(int index)
		{
			mGainValue = (GainValueE)index;
		}
		public GainValue(uint index)
		{
			mGainValue = (GainValueE)index;
		}
		/// <summary>
		/// This one shared instance is mutable through CurrentValue, so a setter call changes it
		/// for every user.
		/// </summary>
		public static GainValue InvalidGain = new GainValue(GainValueE.InVaild);
		public GainValueE CurrentValue
		{
			get { return mGainValue; }
			set { mGainValue = value; }
		}
		public int CompareTo(object obj)
		{
			// If other is not a valid object return with 1.  
			if (obj == null) return 1;

			// Returns with the ArgumentException.  
			GainValue tmpGainValue = obj as GainValue;
			if (tmpGainValue != null)
				return this.GainDoubleValue().CompareTo(tmpGainValue.GainDoubleValue());
			else
				throw new ArgumentException("Object is not a GainValue");
		}
		public static implicit operator GainValueE(GainValue v)
		{
			return v.mGainValue;
		}
		public static implicit operator double(GainValue v)
		{
			return ralviVoGains.GainFromIndex(v.mGainValue);
		}
		public static implicit operator GainValue(GainValueE v)
		{
			return new GainValue(v);
		}
		public static implicit operator GainValue(double v)
		{
			// The gain is mapped to a list position through ralviVoGains before it is wrapped.
			return new GainValue((GainValueE)ralviVoGains.IndexFromGain(v));
		}

		/// <summary>
		/// Equality compares only the stored enum value, matching Equals.
		/// </summary>
		public static bool operator ==(GainValue gain1, GainValue gain2)
		{
			// Two null references count as equal; a single null never equals a non-null instance.
			if (ReferenceEquals(gain1, null))
				return ReferenceEquals(gain2, null);

			if (ReferenceEquals(gain2, null))
				return ReferenceEquals(gain1, null);

			return gain1.mGainValue == gain2.mGainValue;
		}
		public static bool operator !=(GainValue gain1, GainValue gain2)
		{
			if (ReferenceEquals(gain1, null))
				return !ReferenceEquals(gain2, null);

			if (ReferenceEquals(gain2, null))
				return !ReferenceEquals(gain1, null);

			return !(gain1.mGainValue == gain2.mGainValue);
		}
		/// <summary>
		/// Orders by numeric gain, as CompareTo does; the enum numbers fall as gain rises. Both
		/// operands must be non-null.
		/// </summary>
		public static bool operator <(GainValue gain1, GainValue gain2)
		{
			return gain1.CompareTo(gain2) < 0;
		}
		public static bool operator >(GainValue gain1, GainValue gain2)
		{
			return gain1.CompareTo(gain2) > 0;
		}
		public uint MicroGainValue()
		{
			// Rounds to the nearest whole millionth before truncating: a gain of 0.5 gives
			// 500000.5, stored as 500000 once the cast truncates the sum.
			return (uint)((ralviVoGains.GainFromIndex(mGainValue)*1000000) + 0.5);
		}
		public double GainDoubleValue()
		{
			return ralviVoGains.GainFromIndex(mGainValue);
		}
		public override int GetHashCode()
		{
			// The hash is taken from the numeric gain in millionths, so values that are equal by
			// member also get equal hashes.
			return (int)this.MicroGainValue();
		}
		public bool Equals(GainValue p)
		{
			// If parameter is null return false:
			if ((object)p == null)
			{
				return false;
			}

			// Return true if the fields match:
			return (mGainValue == p.mGainValue);
		}

		
		public override bool Equals(object obj)
		{
			GainValue tmpGainValue = obj as GainValue;

			if ((object)tmpGainValue == null)
			{
				return false;
			}

			// Return true if the fields match:
			return (this.mGainValue == tmpGainValue.GetGainValue());
		}
		public GainValueE GetGainValue()
		{
			return mGainValue;
		}
		/// <summary>
		/// Returns the index of the current gain value.
		/// </summary>
		/// <returns></returns>
		public uint IndexValue()
		{
			// Specify type T
			return (uint)Tool<GainValueE>.GetIndexOfEnumValue(mGainValue);
		}

		public static uint IndexValue(GainValueE value)
		{
			// Specify type T
			return (uint)Tool<GainValueE>.GetIndexOfEnumValue(value);
		}


		private class Tool<T>
		{
			public static int GetIndexOfEnumValue(T value)
			{

				// Validate enum type
				Type type = typeof(T);
				if (!type.IsEnum)
				{
					throw new ArgumentException("'Tool' must be of an enum type.");
				}

				// Get values
				Array values = Enum.GetValues(typeof(T));
				int index = 0;

				// Search...
				foreach (var item in values)
				{
					// The position counts entries in Enum.GetValues order, which sorts by
					// underlying value, so it can differ from the enum number itself.
					if (((T)item).Equals(value))
					{
						return index;
					}

					index++;
				}

				// Finished
				return -1;
			}
		}



		#region IConvertible Members

		public TypeCode GetTypeCode()
		{
			// This type is not supported.
			return System.TypeCode.Object;
		}

		public bool ToBoolean(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public byte ToByte(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public char ToChar(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public sbyte ToSByte(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public short ToInt16(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public int ToInt32(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public long ToInt64(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public ushort ToUInt16(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public uint ToUInt32(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public ulong ToUInt64(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public float ToSingle(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public double ToDouble(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public decimal ToDecimal(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public DateTime ToDateTime(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public string ToString(IFormatProvider provider)
		{
			// Using the IConvertible interface is not supported.
			throw new InvalidCastException();
		}

		public object ToType(Type conversionType, IFormatProvider provider)
		{
			TypeCode typeCode = Type.GetTypeCode(conversionType);

			switch (typeCode)
			{
				// Only a conversion to GainValue itself succeeds; every other target type throws.
				case TypeCode.Object:

					if (typeof(GainValue) == conversionType)
					{
						// Return a reference to the same object.
						// If this were a pure value type,
						// you would have to create a new instance of it.
						return this;
					}
					else
					{
						throw new InvalidCastException(string.Format("Conversion to a {0} is not supported.", conversionType.Name));

					}
			}//end of: switch (typeCode)...

			throw new InvalidCastException(string.Format("Conversion to {0} is not supported.", conversionType.Name));
		}

		#endregion






	}
}
