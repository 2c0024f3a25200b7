using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Fentaza.IAP
{
	/// <summary>
	/// Keeps a [Serializable] value in a file of Application.persistentDataPath.
	/// </summary>
	public static class BinarySave<T> where T : class
	{
#pragma warning disable SYSLIB0011
		public static void Save(T value, string fileName)
		{
			using (var stream = File.Create(Path.Combine(Application.persistentDataPath, fileName)))
			{
				new BinaryFormatter().Serialize(stream, value);
			}
		}

		/// <summary>
		/// Gives null when there is no file.
		/// </summary>
		public static T Load(string fileName)
		{
			string path = Path.Combine(Application.persistentDataPath, fileName);
			if (!File.Exists(path))
			{
				return null;
			}

			using (var stream = File.OpenRead(path))
			{
				return (T)new BinaryFormatter().Deserialize(stream);
			}
		}
#pragma warning restore SYSLIB0011
	}
}
