/*
 * Lazily copies attribute-marked property values from source objects onto new target objects,
 * optionally turning strings into bools and yyyyMMdd integers into dates.
 */
namespace PICalcService.Application.Mappings
{
	using System;
	using System.Reflection;
	using System.Collections.Generic;
	using PICalcService.Core.Attributes;

	public static class EntityDllMapper
	{
		/// <summary>
		/// As an iterator, this runs nothing until enumerated, so a null source throws only then,
		/// and each enumeration rebuilds every target.
		/// </summary>
		public static IEnumerable<TBusinessEntity> ConvertFromDll<TDllEntity, TBusinessEntity>(IEnumerable<TDllEntity> dllEntities)
			where TBusinessEntity : new()
		{
			var businessType = typeof(TBusinessEntity);
			var businessProperties = businessType.GetProperties();
			var dllProperties = typeof(TDllEntity).GetProperties();

			foreach (var dllEntity in dllEntities)
			{
				var businessEntity = new TBusinessEntity();

				foreach (var dllProperty in dllProperties)
				{
					var mapFromDllAttribute = dllProperty.GetCustomAttribute<MapFromDllAttribute>();

					if (mapFromDllAttribute != null)
					{
						// The target is the property whose name equals the attribute's
						// DllProperty; a missing or read-only target is skipped and keeps its
						// default.
						var businessProperty = Array.Find(businessProperties, p => p.Name == mapFromDllAttribute.DllProperty);

						if (businessProperty != null && businessProperty.CanWrite)
						{
							object value = dllProperty.GetValue(dllEntity);

							if (mapFromDllAttribute.ConvertToBool && value is string strValue)
							{
								// Without a TrueStringValue, any string other than FalseStringValue
								// maps to true; otherwise only TrueStringValue does.
								value = mapFromDllAttribute.TrueStringValue == null
									? strValue != mapFromDllAttribute.FalseStringValue
									: strValue == mapFromDllAttribute.TrueStringValue;
							}

							// 20210315 becomes 15 March 2021; an integer that is not a valid date,
							// such as 0 or 20211301, falls back to DefaultDateTimeValue.
							if (mapFromDllAttribute.ConvertToDateTime && value is int intValue)
							{
								if (DateTime.TryParseExact(intValue.ToString(), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime dateTimeValue))
								{
									value = dateTimeValue;
								}
								else
								{
									value = mapFromDllAttribute.DefaultDateTimeValue;
								}
							}

							businessProperty.SetValue(businessEntity, value);

						}
					}
				}

				yield return businessEntity;
			}
		}
	}
}
