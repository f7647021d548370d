/*
 * Turns objects into JSON text and back with DataContractJsonSerializer, using the object's
 * runtime type. Serialize decodes the written bytes as UTF-8, and ToJson lets any object call it
 * directly.
 */
using System;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
namespace TorraNor.Utilities
{
	public static class JsonHelper
	{
		public static string Serialize<T>(T obj)
		{
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
			MemoryStream ms = new MemoryStream();
			serializer.WriteObject(ms, obj);
			string retVal = Encoding.UTF8.GetString(ms.ToArray());
			ms.Dispose();
			return retVal;
		}

		public static T Deserialize<T>(string json)
		{
			// A throwaway instance is built only to get the type, so T needs a public
			// parameterless constructor.
			T obj = Activator.CreateInstance<T>();
			MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json));
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
			obj = (T)serializer.ReadObject(ms);
			ms.Close();
			ms.Dispose();
			return obj;
		}
	}

	public static class JsonHelperExtensionMethods
	{
		public static string ToJson(this object item)
		{
			return JsonHelper.Serialize(item);
		}
	}

}
