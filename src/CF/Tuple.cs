/*
 * Mutable holders for two to five values of independent types, plus a non-generic Tuple whose
 * Create overloads infer the type arguments from the arguments given. Each Create makes an empty
 * holder with the parameterless constructor and then assigns every item through its setter, so the
 * result is the same as setting the properties by hand. The holders have no constructor that takes
 * items, so one made with new keeps default values until its properties are assigned.
 */
using System;

namespace SELVARIA.CF
{
  public class Tuple
  {
    /// <summary>
    /// Type arguments are inferred from the call, so Create(1, "a") yields a Tuple&lt;int,
    /// string&gt; with Item1 set to 1 and Item2 set to "a".
    /// </summary>
    public static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
    {
      var tuple = new SELVARIA.CF.Tuple<T1, T2>();
      tuple.Item1 = item1;
      tuple.Item2 = item2;
      return tuple;
    }
    public static Tuple<T1, T2, T3> Create<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
    {
      var tuple = new Tuple<T1, T2, T3>();
      tuple.Item1 = item1;
      tuple.Item2 = item2;
      tuple.Item3 = item3;
      return tuple;
    }
    public static Tuple<T1, T2, T3, T4> Create<T1, T2, T3, T4>(T1 item1, T2 item2, T3 item3, T4 item4)
    {
      var tuple = new Tuple<T1, T2, T3, T4>();
      tuple.Item1 = item1;
      tuple.Item2 = item2;
      tuple.Item3 = item3;
      tuple.Item4 = item4;
      return tuple;
    }
    public static Tuple<T1, T2, T3, T4, T5> Create<T1, T2, T3, T4, T5>(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5)
    {
      var tuple = new Tuple<T1, T2, T3, T4, T5>();
      tuple.Item1 = item1;
      tuple.Item2 = item2;
      tuple.Item3 = item3;
      tuple.Item4 = item4;
      tuple.Item5 = item5;
      return tuple;
    }
  }

  /// <summary>
  /// Each item is a plain field behind a read-write property with no checks, so any holder can be
  /// changed after creation, including one returned by Create.
  /// </summary>
  public class Tuple<T1, T2>
  {
    /// <summary>
    /// These fields hold default(T1) and default(T2), for example null for a reference type or 0
    /// for int, until the setters run.
    /// </summary>
    private T1  __item1;
    private T2  __item2;

    public T1 Item1
    {
      get { return __item1; }
      set { __item1 = value; }
    }

    public T2 Item2
    {
      get { return __item2; }
      set { __item2 = value; }
    }
  }

  public class Tuple<T1, T2, T3>
  {
    private T1  __item1;
    private T2  __item2;
    private T3  __item3;

    public T1 Item1
    {
      get { return __item1; }
      set { __item1 = value; }
    }

    public T2 Item2
    {
      get { return __item2; }
      set { __item2 = value; }
    }
    public T3 Item3
    {
      get { return __item3; }
      set { __item3 = value; }
    }
  }

  public class Tuple<T1, T2, T3, T4>
  {
    private T1  __item1;
    private T2  __item2;
    private T3  __item3;
    private T4  __item4;

    public T1 Item1
    {
      get { return __item1; }
      set { __item1 = value; }
    }

    public T2 Item2
    {
      get { return __item2; }
      set { __item2 = value; }
    }
    public T3 Item3
    {
      get { return __item3; }
      set { __item3 = value; }
    }
    public T4 Item4
    {
      get { return __item4; }
      set { __item4 = value; }
    }
  }
  public class Tuple<T1, T2, T3, T4, T5>
  {
    private T1  __item1;
    private T2  __item2;
    private T3  __item3;
    private T4  __item4;
    private T5  __item5;

    public T1 Item1
    {
      get { return __item1; }
      set { __item1 = value; }
    }

    public T2 Item2
    {
      get { return __item2; }
      set { __item2 = value; }
    }
    public T3 Item3
    {
      get { return __item3; }
      set { __item3 = value; }
    }
    public T4 Item4
    {
      get { return __item4; }
      set { __item4 = value; }
    }
    public T5 Item5
    {
      get { return __item5; }
      set { __item5 = value; }
    }
  }

}
