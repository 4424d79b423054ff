/*
 * Declares an empty marker attribute that carries no data of its own.
 */
using System;

namespace SELVARIA
{
    public class DataMemberAttribute : Attribute
    {
    }
}
