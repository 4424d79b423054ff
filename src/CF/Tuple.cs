using System;

namespace SELVARIA.CF
{
  public class Tuple
  {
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

  public class Tuple<T1, T2>
  {
    private T1  __name;
    private T2  __item;

    public T1 Item1
    {
      get { return __name; }
      set { __name = value; }
    }

    public T2 Item2
    {
      get { return __item; }
      set { __item = value; }
    }
  }

  public class Tuple<T1, T2, T3>
  {
    private T1  __name;
    private T2  __item;
    private T3  __tree;

    public T1 Item1
    {
      get { return __name; }
      set { __name = value; }
    }

    public T2 Item2
    {
      get { return __item; }
      set { __item = value; }
    }
    public T3 Item3
    {
      get { return __tree; }
      set { __tree = value; }
    }
  }

  public class Tuple<T1, T2, T3, T4>
  {
    private T1  __name;
    private T2  __item;
    private T3  __tree;
    private T4  __four;

    public T1 Item1
    {
      get { return __name; }
      set { __name = value; }
    }

    public T2 Item2
    {
      get { return __item; }
      set { __item = value; }
    }
    public T3 Item3
    {
      get { return __tree; }
      set { __tree = value; }
    }
    public T4 Item4
    {
      get { return __four; }
      set { __four = value; }
    }
  }
  public class Tuple<T1, T2, T3, T4, T5>
  {
    private T1  __name;
    private T2  __item;
    private T3  __tree;
    private T4  __four;
    private T5  __five;

    public T1 Item1
    {
      get { return __name; }
      set { __name = value; }
    }

    public T2 Item2
    {
      get { return __item; }
      set { __item = value; }
    }
    public T3 Item3
    {
      get { return __tree; }
      set { __tree = value; }
    }
    public T4 Item4
    {
      get { return __four; }
      set { __four = value; }
    }
    public T5 Item5
    {
      get { return __five; }
      set { __five = value; }
    }
  }

}
