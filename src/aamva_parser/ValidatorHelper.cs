/*
 * A field is valid only when its key exists and the stored value is not null.
 */
using System.Collections.Generic;

namespace SELVARIA.aamva_parser {
    public static class ValidatorHelper
    {
        public static bool ValidateField(this Dictionary<string,string> fields, string value) => fields.TryGetValue(value, out var fieldValue) && fieldValue != null;
    }
}
