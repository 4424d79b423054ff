/*
 * An empty attribute with no members, usable only as a marker.
 */
using System;

namespace SELVARIA
{
    public class AddressAttribute : Attribute
    {
    }
}
