/*
 * Splits the current Windows identity name at its backslash into a domain part and a login ID.
 */
using System.Security.Principal;
namespace TorraNor.Utilities {
	
	public static class alvevanWindowsID {
		// Returns the user's windows login ID
		public static string WindowsID() {
			using (WindowsIdentity wi = WindowsIdentity.GetCurrent()) {
				// Index 1 needs a backslash in the name, or indexing throws.
				return wi.Name.Split('\\')[1];
			}
		}
		
		public static string DomainName() {
			using (WindowsIdentity wi = WindowsIdentity.GetCurrent()) {
				return wi.Name.Split('\\')[0];
			}
		}
	}

}
