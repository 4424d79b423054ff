/*
 * Defines an attribute with no data and only a parameterless constructor.
 */
namespace SELVARIA
{
    using System;

    public class DocumentAttribute : Attribute
    {
        public DocumentAttribute()
        {
        }
    }
}
