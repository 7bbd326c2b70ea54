/*
 * Validates model objects by reflection and records failures in an IErrorContainer. Validate runs
 * a type's marked validation methods, then walks its readable properties and list items. It
 * recurses into each object-typed value through ValidateProperty, and the walk stops as soon as
 * the container reports an error. AddError resolves the reported key and message through the
 * optional ErrorValueDictionary, then through the container's own mappings, before falling back to
 * the values passed in.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace TalbeVio.Schema
{
	public static class SchemaValidationHelper
	{
		/// <summary>
		/// API used to add errors in to schema related classes
		/// </summary>
		/// <param name="errorHandler">Error container object which is used to collect errors</param>
		/// <param name="errorKeys">Key container which is used to get the mapping of the key being passed</param>
		/// <param name="key">Key related to the field being tested</param>
		/// <param name="message">Message associated for this error</param>
		/// <param name="type">Type of serverity of the error</param>
		public static void AddError(this IErrorContainer errorHandler, ErrorValueDictionary errorKeys, string key, string message, ErrorTypeEnum type)
		{
			// This default entry is used when no key dictionary is given, so the lookups below
			// fall through to the container.
			var errorKeyValue = ErrorKeyValue.Null();
			if (errorKeys != null)
			{
				errorKeyValue = errorKeys.Get(key);
			}

			string errorKey     = GetErrorKey(errorHandler, errorKeyValue, key);
			string errorMessage = GetErrorMessage(errorHandler, errorKeyValue, key, message);

			errorHandler.AddError(errorKey, errorMessage, type);

		}

		/// <summary>
		/// Adds a new error into the error container
		/// </summary>
		/// <param name="errorHandler">The container for the error</param>
		/// <param name="errorKeys">The key mapping error container</param>
		/// <param name="key">The erroneous key for the validation</param>
		/// <param name="message">The message for the validation</param>
		public static void AddError(this IErrorContainer errorHandler, ErrorValueDictionary errorKeys, string key, string message)
		{
			// Errors added without a severity are recorded as ErrorTypeEnum.Error.
			AddError(errorHandler, errorKeys, key, message, ErrorTypeEnum.Error);
		}

		public static bool Validate<T>(T item, OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorkeys)
		{
			ValidateMethods(item, scenario, errorHandler, errorkeys);

			// Properties are walked only if every marked method passed, so a single failure stops
			// the deeper checks.
			if (errorHandler.IsValid)
			{
				ValidateProperties(item, scenario, errorHandler, errorkeys);
			}

			return errorHandler.IsValid;
		}

		private static string GetErrorKey(IErrorContainer errorHandler, ErrorKeyValue keyValue, string key)
		{
			// An empty dictionary MapKey defers to the container's mapping, and a blank result
			// from either one falls back to the raw key.
			string mapKey = String.IsNullOrEmpty(keyValue.MapKey) ? errorHandler.GetKeyMapping(key) : keyValue.MapKey;

			if (String.IsNullOrWhiteSpace(mapKey))
			{
				mapKey = key;
			}
			return mapKey;			
		}

		private static string GetErrorMessage(IErrorContainer errorHandler, ErrorKeyValue keyValue, string key, string message)
		{
			string mapKey = keyValue.ErrorMessage;

			if (String.IsNullOrWhiteSpace(mapKey))
			{
				// Reached only when the dictionary has no message; the supplied message is the
				// last resort.
				mapKey = errorHandler.GetDefaultMessage(key);
				if (String.IsNullOrWhiteSpace(mapKey))
				{
					mapKey = message;
				}
			}
			return mapKey;
		}

		private static bool ValidateMethods<T>(T parent, OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// Takes public instance methods, including inherited ones, and excludes property
			// accessors and other special names.
			var methods = parent.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(record => !record.IsSpecialName && !record.Name.StartsWith("set_") && !record.Name.StartsWith("get_"));

			foreach (var m in methods)
			{
				// IsValid is rechecked for each method, so later methods are skipped after the
				// first recorded error.
				if (errorHandler.IsValid && m.GetCustomAttributes(typeof(ValidationRequiredAttribute), false).Count() > 0)
				{
					var parameters = m.GetParameters();
					// Arguments are picked by parameter count alone; a marked method with more
					// than three parameters is never called.
					switch (parameters.Count())
					{
						case 3:
							m.Invoke(parent, new object[] { scenario, errorHandler, errorKeys });
							break;
						case 2:
							m.Invoke(parent, new object[] { errorHandler, errorKeys });
							break;
						case 1:
							m.Invoke(parent, new object[] { errorHandler });
							break;
						case 0:
							m.Invoke(parent, null);
							break;
					}
				}
			}
			return errorHandler.IsValid;
		}

		private static bool ValidateProperties<T>(T parent, OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorkeys)
		{
			// Properties named with a Specified suffix and enum-typed properties are excluded
			// before the loop.
			var properties = parent.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
							.Where(record => record.CanRead && !record.IsSpecialName && !record.Name.EndsWith("Specified") && !record.PropertyType.IsEnum);

			foreach (var p in properties)
			{
				if (!errorHandler.IsValid || p.GetType().IsEnum)
				{
					break;
				}
				// For an IList<T> property, each element is validated on its own.
				if (IsList(p.PropertyType))
				{
					var list = (IEnumerable)p.GetValue(parent, null);

					// A null list is skipped, since it holds no items to validate.
					if (list != null)
					foreach (var i in list)
					{
						ValidateProperty(p, i, scenario, errorHandler, errorkeys);
					}
				}
				else if (p.GetIndexParameters().Count() == 0)
				{
					// Reached only for non-indexed properties; a null value is left alone.
					var par = p.GetValue(parent, null);
					if (par != null)
					{
						ValidateProperty(p, par, scenario, errorHandler, errorkeys);
					}
				}
			}

			return errorHandler.IsValid;
		}

		private static bool IsList(Type enumerable)
		{
			// The type itself is included, so a property declared as IList<T> counts, as do
			// List<T> and T[], which implement it; a plain IEnumerable does not.
			foreach (Type interfaceType in enumerable.GetInterfaces().Concat(new[] { enumerable }))
			{
				if (interfaceType.IsGenericType &&
					interfaceType.GetGenericTypeDefinition() == typeof(IList<>))
				{
					return true;
				}
			}
			return false;
		}

		private static bool ValidateProperty(PropertyInfo pInfo, object item, OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// Only values whose property is not excluded by an IgnoreOnValidationAttribute are
			// validated recursively.
			if (IsNotCoreType(item.GetType()) && pInfo.IsNotIgnored(item))
			{
				if (pInfo.GetCustomAttributes(typeof(ValidationRequiredAttribute), false).IsNotEmpty())
				{
					Validate(item, scenario, errorHandler, errorKeys);
				}
				else if (pInfo.ReflectedType.GetCustomAttributes(typeof(ValidationRequiredAttribute), false).IsNotEmpty())
				{
					Validate(item, scenario, errorHandler, errorKeys);
				}
				else
				{
					Validate(item, scenario, errorHandler, errorKeys);
				}
			}

			return errorHandler.IsValid;
		}

		private static bool IsNotIgnored(this  PropertyInfo pInfo, object item)
		{
			return !pInfo.IsIgnored(item);
		}

		private static bool IsIgnored(this PropertyInfo pInfo, object item)
		{
			// An IgnoreOnValidationAttribute is looked for on the property, then on its declared
			// type, then on the type it was read from; the first one whose Ignore accepts the
			// property name wins.
			foreach (IgnoreOnValidationAttribute thisAttrib in pInfo.GetCustomAttributes(typeof(IgnoreOnValidationAttribute), false))
			{
				if (thisAttrib.Ignore(pInfo.Name))
				{
					return true;
				}
			}

			foreach (IgnoreOnValidationAttribute thisAttrib in pInfo.PropertyType.GetCustomAttributes(typeof(IgnoreOnValidationAttribute), false))
			{
				if (thisAttrib.Ignore(pInfo.Name))
				{
					return true;
				}
			}

			foreach (IgnoreOnValidationAttribute thisAttrib in pInfo.ReflectedType.GetCustomAttributes(typeof(IgnoreOnValidationAttribute), false))
			{
				if (thisAttrib.Ignore(pInfo.Name))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsNotCoreType(Type type)
		{
			// For example, int gives TypeCode.Int32 and string gives TypeCode.String, so both
			// count as core and are not recursed into, while a model class gives TypeCode.Object
			// and is.
			return type != typeof(Object) && Type.GetTypeCode(type) == TypeCode.Object;
		}
	}
}
