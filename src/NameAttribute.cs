/*
 * Declares a parameterless attribute with no members, so it can only act as a marker.
 */
using System;

namespace SELVARIA
{
  public class NameAttribute : Attribute
  {
    public NameAttribute()
    {

    }
  }
}
