/*
 * Extension helpers that read a base-32 digit string as a number and turn a day count into a date
 * after a fixed start.
 */
using System;
using System.Linq;

namespace SELVARIA.CAC
{
  static class Base32Helper
  {
    public static double FromBase32(this string digits)
    {
      double power = digits.Length - 1;
      // Digits are weighted by powers of 32 from the left; '0' to '9' give 0 to 9 and 'A' gives
      // 10, so "1A" is 42.
      return digits.Aggregate(0D, (current, chr) => current + FromChr(chr) * Math.Pow(32, power--));
    }
    public static DateTime DaysToDate(this double days)
    {
      TimeSpan ts = TimeSpan.FromDays(days);
      DateTime start = new DateTime(1000, 1, 1);
      return start + ts;
    }
    private static double FromChr(char chr)
    {
      int val = Convert.ToInt32(chr);
      if (val >= 65)
      {
        return val - 55;
      }
      return val - 48;
    }
  }
}
