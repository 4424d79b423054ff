/*
 * Null-propagating extension helpers for IDCardField: Encoded and EncodedOrInferred filter a field
 * by its ValueTrait through If and yield null on failure, then Return or Get read the value or
 * fall back to a caller-supplied default, so calls can be chained without null checks.
 */
using System;
using System.CodeDom.Compiler;
using SELVARIA;

namespace Nautilus
{
	public static class MaybeHelper
	{
		public static IDCardField<T> Encoded<T>(this IDCardField<T> field)
		{
			if (field != null)
			{
				return If(field, delegate(IDCardField<T> x)
				{
					return x.ValueTrait == FieldValueTrait.Encoded;
				});
			}
			return null;
		}

		public static IDCardField<T> EncodedOrInferred<T>(this IDCardField<T> field)
		{
			if (field != null)
			{
				return If(field, delegate(IDCardField<T> x)
				{
					// Any trait but Nothing passes.
					return x.ValueTrait != FieldValueTrait.Nothing;
				});
			}
			return null;
		}

		public static T Return<T>(this IDCardField<T> field, T failureValue)
		{
			if (field != null)
			{
				// Unlike Get, a null Value is returned as is rather than replaced by failureValue.
				return field.Value;
			}
			return failureValue;
		}

		public static TResult Get<T, TResult>(this IDCardField<T> field, Func<T, TResult> getter, TResult failureValue)
		{
			if (field == null)
			{
				return failureValue;
			}
			// A present field whose Value is null still yields failureValue, so getter never
			// receives null.
			if (field.Value != null)
			{
				return getter(field.Value);
			}
			return failureValue;
		}

		public static TResult With<T, TResult>(this T obj, Func<T, TResult> getter) where TResult : class
		{
			if (obj != null)
			{
				return getter(obj);
			}
			return null;
		}

		public static T If<T>(this T obj, Predicate<T> predicate) where T : class
		{
			if (obj == null)
			{
				return null;
			}
			// The predicate runs only on non-null objects.
			if (!predicate(obj))
			{
				return null;
			}
			return obj;
		}
	}
}
