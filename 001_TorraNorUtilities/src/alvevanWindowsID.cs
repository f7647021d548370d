using System.Security.Principal;
namespace TorraNor.Utilities {
	
	public static class alvevanWindowsID {
		// Returns the user's windows login ID
		public static string WindowsID() {
			WindowsIdentity wi = WindowsIdentity.GetCurrent();
			return wi.Name.Split('\\')[1];
		}
		
		public static string DomainName() {
			WindowsIdentity wi = WindowsIdentity.GetCurrent();
			return wi.Name.Split('\\')[0];
		}
	}

}
