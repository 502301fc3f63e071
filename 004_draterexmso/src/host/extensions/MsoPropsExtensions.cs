/*
 * Bridges .NET values and Office document properties. GetMsoPropertyType picks the Office property
 * type from the static generic type T, not from the runtime value, so an object-typed argument
 * throws even when it holds a string. GetPropertyCustomValue casts a property's value to T and
 * returns default(T) for a null property.
 */
using System;
using Microsoft.Office.Core;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.utils.data;
using draterex.infra.constants;
using draterex.utils.text;
using DocumentProperty = Microsoft.Office.Core.DocumentProperty;

namespace draterex.mso.host.extensions
{
	public static class MsoPropsExtensions
	{
		public static MsoDocProperties GetMsoPropertyType<T>(this T val)
		{
			var tc = Type.GetTypeCode(typeof(T));
			switch (tc)
			{
				case TypeCode.String: return MsoDocProperties.msoPropertyTypeString;
				case TypeCode.Int32: return MsoDocProperties.msoPropertyTypeNumber;
				case TypeCode.Boolean: return MsoDocProperties.msoPropertyTypeBoolean;
				case TypeCode.Single: return MsoDocProperties.msoPropertyTypeFloat;
				case TypeCode.DateTime: return MsoDocProperties.msoPropertyTypeDate;
				default:
					throw new AppException($"Unsupported By Mso Properties TypeCode: {tc}");
			}
		}

		public static T GetPropertyCustomValue<T>(this DocumentProperty prop)
		{
            if (prop != null)
            {
                try
                {
                    // This is a direct cast from the stored value. For example, a property holding
                    // the string "3" cannot be unboxed to int, so it lands in the catch block.
                    return (T)prop.Value;
                }
                catch (Exception)
                {
                    // Outside production an unreadable value throws. In production it is logged,
                    // and only int targets get a recovery attempt.
                    if (!ConstEnv.IsProduction)
                        throw new AppExceptionAssets("Unreadable Custom Property: " + prop.Name + ".\n\nConsider resetting workbook language.");

                    Log.Info("Unreadable Custom Property: " + prop.Name + ".");
                    if (typeof(T) == typeof(int))
                    {
                        var stringVal = (string)prop.Value?.ToString();
                        if (stringVal.HasValue())
                        {
                            // Here -1 marks a failed parse. "12" returns 12, while "abc" and a
                            // genuine "-1" both fall through to default(T), which is 0.
                            int idx = stringVal.TryInt(-1);
                            if (idx != -1)
                            {
                                return (T)(object)idx;
                            }
                        }
                    }
                    return default(T);
                }
            }
            return default(T);
        }
	}
}
