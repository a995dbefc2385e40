/*
 * Base for models, giving Newtonsoft JSON round trips with camel-case names and ignored unknown
 * members; Api parses every reply through FromJson or FromJsonResponse.
 */
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace ApiMercos
{
    [Serializable]
    public class ModelBaseMercos
    {
        public ModelBaseMercos() {}

        /// <summary>
        /// Indented output that leaves out null members and, through TypeNameHandling.Auto, adds a
        /// $type entry where a value's runtime type differs from its declared type. A serialization
        /// failure is wrapped in ApiInvalidException naming this object's type.
        /// </summary>
        public string ToJson()
        {
            var settings = new JsonSerializerSettings();
            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            settings.NullValueHandling = NullValueHandling.Ignore;
            settings.TypeNameHandling = TypeNameHandling.Auto;
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            try
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented, settings);
            }
            catch (Exception e)
            {
                throw new ApiInvalidException(this, e);
            }
        }

        /// <summary>
        /// TypeNameHandling.None means no type names decide which types are created, and null
        /// values are skipped, so constructor defaults survive.
        /// </summary>
        public static T FromJson<T>(string jsonObject)
        {
            try
            {
                var settings = new JsonSerializerSettings();
                settings.TypeNameHandling = TypeNameHandling.None;
                settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                settings.Formatting = Formatting.None;
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore;

                return JsonConvert.DeserializeObject<T>(jsonObject, settings);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same settings as FromJson, but the text must be a JSON array and comes back as a list.
        /// </summary>
        public static List<T> FromJsonResponse<T>(string jsonObject)
        {
            try
            {
                var settings = new JsonSerializerSettings();
                settings.TypeNameHandling = TypeNameHandling.None;
                settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                settings.Formatting = Formatting.None;
                settings.NullValueHandling = NullValueHandling.Ignore;
                settings.MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore;
                return JsonConvert.DeserializeObject<List<T>>(jsonObject, settings);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
