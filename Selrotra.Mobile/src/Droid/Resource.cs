/*
 * Style's static constructor refreshes resource ID values on first access, and its private
 * constructor blocks instantiation.
 */
using Android.Runtime;

namespace Selrotra.Droid {
	public partial class Resource {
		public partial class Style {
			
			static Style()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
