using Newtonsoft.Json;

namespace DranoRio.Utils.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// A deep, independent copy made through the type's JSON form.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }
    }
}
