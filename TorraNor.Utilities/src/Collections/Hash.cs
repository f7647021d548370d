using System;
using System.Collections.Generic;

namespace TorraNor.Utilities.Collections
{
	#region Hash
	/// <summary>
	/// Case insensitive Key -> Value map with json-like initialisation.
	/// The parameter name of each lambda is the key, its result the value.
	/// Usage is:
	/// new Hash&lt;TValue&gt;(key1 => value1, key2 => value2, ...)
	/// </summary>
	public class Hash<TValue> : Dictionary<string, TValue>
	{
		/// <summary>
		/// Keys come from the lambda parameter names, so (a =&gt; 1) adds "a". Adding a duplicate
		/// key in any case throws. Each lambda is called with null.
		/// </summary>
		public Hash(params Func<object, TValue>[] hash)
			: base(hash == null ? 0 : hash.Length, StringComparer.OrdinalIgnoreCase)
		{
			if (hash != null)
				foreach (var pair in hash)
					this.Add(pair.Method.GetParameters()[0].Name, pair(null));
		}
		/// <summary>
		/// A new case-insensitive dictionary is returned on every access.
		/// </summary>
		public static Dictionary<string, TValue> Empty
		{
			get
			{
				return new Dictionary<string, TValue>(0, StringComparer.OrdinalIgnoreCase);
			}
		}
	}
	#endregion

	#region Class
	/// <summary>
	/// Key -> object map with json-like initialisation.
	/// Very usefull when passing more than one variable as parameters to controller/views,
	/// Usage is:
	/// obj = new Hash(a => value)
	/// Then you can use obj["a"]
	/// instead of defining new class just to pass 2 parameters to controller/view
    /// If you want to pass 1+X parameters, add first parameter as original (like model), and use Hash only for extra parameters
	/// </summary>
	public class Hash : Hash<dynamic>
	{
		public Hash(params Func<object, dynamic>[] hash)
			: base(hash)
		{
		}
	}
	#endregion

}
