/*
 * Signals a bad option value during command-line parsing as a ParseException, with one extra flag,
 * true by default; among the public constructors only the (string, bool) one can set it false, and
 * GetObjectData and the serialization constructor carry it across serialization under the same
 * key.
 */
using System;
using System.Runtime.Serialization;

namespace TorraNor.Utilities.CommandLines {
	[global::System.Serializable]
	public class InvalidOptionValueException : ParseException {
		private bool mIncludeDefaultMessage = true;

		public InvalidOptionValueException() : base(string.Empty) { }
		public InvalidOptionValueException(string message) : base(message) { }
		public InvalidOptionValueException(string message, bool includeDefaultMessage) : base(message) { mIncludeDefaultMessage = includeDefaultMessage; }
		public InvalidOptionValueException(string message, Exception innerException) : base(message, innerException) { }
		/// <summary>
		/// The key must match the one GetObjectData writes, since GetBoolean throws a
		/// SerializationException when the entry is missing.
		/// </summary>
		protected InvalidOptionValueException(SerializationInfo info, StreamingContext context) : base(info, context) { mIncludeDefaultMessage = info.GetBoolean("mIncludeDefaultMessage"); }

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			if (info == null) throw new ArgumentNullException("info");
			base.GetObjectData(info, context);
			info.AddValue("mIncludeDefaultMessage", this.mIncludeDefaultMessage);
		}

		public bool InlcudeDefaultMessage {
			get { return mIncludeDefaultMessage; }
		}
	}

}
