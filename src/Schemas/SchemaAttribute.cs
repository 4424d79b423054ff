/*
 * Marks a class with one string, readable both as JC and as Jurisdiction, which returns that same
 * value.
 */
using System;

namespace SELVARIA.Schemas
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    sealed class SchemaAttribute : Attribute
    {
        public SchemaAttribute(string jc)
        {
            JC = jc;
        }

        public string JC { get; private set; }

        public string Jurisdiction
        {
            get { return JC; }
        }
    }
}
