/*
 * Copies properties by name from any object into a new instance of T, unwrapping IDCardField
 * wrappers so the destination receives the inner value rather than the wrapper.
 */
using System;
using System.Linq;
using System.Reflection;

namespace SELVARIA
{
    public static class SmartCopy
    {
        public static T CopyProperties<T>(this Object sourceObject) where T : new()
        {
            T destinationObject = new T();

            PropertyInfo[] destinationProperties = destinationObject.GetType().GetProperties();
            PropertyInfo[] sourceObjectProperties = sourceObject.GetType().GetProperties();

            foreach (PropertyInfo destinationPropertyInfo in destinationProperties)
            {
                // Matches on name; SingleOrDefault throws if more than one source property shares
                // that name, and a missing one leaves the destination property at its default.
                PropertyInfo sourceObjectPropertyInfo = sourceObjectProperties.Where(x => x.Name == destinationPropertyInfo.Name && x.MemberType == destinationPropertyInfo.MemberType).SingleOrDefault();
                if (sourceObjectPropertyInfo != null)
                {
                    var value = sourceObjectPropertyInfo.GetValue(sourceObject, null);
                    // Each check tries one wrapped type and stops at the first match; a value that
                    // is none of the listed IDCardField types, including null, is assigned as it
                    // is.
                    if (!SetValue<T, DateTime?>(value, destinationPropertyInfo, ref destinationObject) &&
                        !SetValue<T, string>(value, destinationPropertyInfo, ref destinationObject) &&
                        !SetValue<T, char?>(value, destinationPropertyInfo, ref destinationObject) &&
                        !SetValue<T, Guid?>(value, destinationPropertyInfo, ref destinationObject) &&
                        !SetValue<T, Boolean?>(value, destinationPropertyInfo, ref destinationObject) &&
                        !SetValue<T, Int32?>(value, destinationPropertyInfo, ref destinationObject))
                    {
                        destinationPropertyInfo.SetValue(destinationObject, value, null);
                    }
                 }
            }

            return destinationObject;
        }

        static bool SetValue<T, T1>(object value, PropertyInfo propertyInfo, ref T target)
        {
            // Returns whether value was an IDCardField of T1, which tells the caller whether the
            // copy already happened.
            IDCardField<T1> idCardField = value as IDCardField<T1>;
            if (idCardField != null)
                propertyInfo.SetValue(target, idCardField.Value, null);
            return idCardField != null;

        }
    }
}
