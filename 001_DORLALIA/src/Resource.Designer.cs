#pragma warning disable 1591

namespace DORLALIA
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "10.0.0.0")]
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant
	{
		
		public Resource()
		{
		}
	}
}
#pragma warning restore 1591
