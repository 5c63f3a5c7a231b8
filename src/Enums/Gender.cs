/*
 * Through StringEnumConverter, genders are written and read as the lowercase EnumMember strings,
 * such as "not_defined"; Male is the default value.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SchoolRestClients.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Gender
    {
        [EnumMember(Value = "male")]
        Male = default,


        [EnumMember(Value = "female")]
        Female,


        [EnumMember(Value = "not_defined")]
        NotDefined,
    }
}
