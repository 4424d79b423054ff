/*
 * Pairs a value of type T with a FieldValueTrait that records whether the value was encoded,
 * inferred or absent. Instances come only from the three static factories, because the constructor
 * is protected and both setters are private, so a field cannot change after it is built. ToString
 * turns the field into text: empty for an absent or null value, a compact date for DateTime
 * values, and the value's own ToString otherwise.
 */
using System;

namespace SELVARIA
{
  /// <include file="Documentation/CommentsCommon.xml" path="CommentsCommon/IDCardField/*"/>
  public class IDCardField<T>
  {
    private T _value;
    private FieldValueTrait _valueTrait;

    /// <include file="Documentation/CommentsCommon.xml" path="CommentsCommon/IDCardField/Value/*"/>
    public T Value
    {
      get
      {
        return _value;
      }

      private set
      {
        _value = value;
      }
    }

    /// <include file="Documentation/CommentsCommon.xml" path="CommentsCommon/IDCardField/ValueTrait/*"/>
    public FieldValueTrait ValueTrait
    {
      get
      {
        return _valueTrait;
      }

      private set
      {
        _valueTrait = value;
      }
    }

    /// <summary>
    /// The constructor is protected, 
    /// the user should use the static member function instead
    /// </summary>
    protected IDCardField()
    {
    }

    /// <include file="Documentation/CommentsCommon.xml" path="CommentsCommon/IDCardField/Encoded/*"/>
    public static IDCardField<T> Encoded(T value)
    {
      IDCardField<T> res = new IDCardField<T>();
      res.Value = value;
      res.ValueTrait = FieldValueTrait.Encoded;

      return res;
    }

    /// <include file="Documentation/CommentsCommon.xml" path="CommentsCommon/IDCardField/Inferred/*"/>
    public static IDCardField<T> Inferred(T value)
    {
      IDCardField<T> res = new IDCardField<T>();
      res.Value = value;
      res.ValueTrait = FieldValueTrait.Inferred;

      return res;
    }

    /// <include file="Documentation/CommentsCommon.xml" path="CommentsCommon/IDCardField/Nothing/*"/>
    public static IDCardField<T> Nothing()
    {
      IDCardField<T> res = new IDCardField<T>();
      // Value stays at default(T), so it is null for reference or nullable types and a zero-like
      // default for other value types.
      res.ValueTrait = FieldValueTrait.Nothing;
      return res;      
    }

    public override string ToString()
    {
      // The trait is checked first, so a Nothing field renders empty even when T is a non-nullable
      // value type whose default is not null.
      if (ValueTrait == FieldValueTrait.Nothing || Value == null)
        return string.Empty;

      // This matches any boxed DateTime, whether T is DateTime or DateTime?. Casting through
      // object lets the generic value be unboxed, and it is written as a four-digit year, month
      // and day with no separators.
      if (Value is DateTime?)
        return ((DateTime?)(object)Value).Value.ToString("yyyyMMdd");

      return Value.ToString();
    }
  }
}
