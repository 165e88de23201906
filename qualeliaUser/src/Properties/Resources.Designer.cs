namespace qualelia.User.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("qualelia.User.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static string ErrFullyQualifiedDomain {
			get {
				return ResourceManager.GetString("ErrFullyQualifiedDomain", resourceCulture);
			}
		}
		
		internal static string ErrUserNotFoundInDomain {
			get {
				return ResourceManager.GetString("ErrUserNotFoundInDomain", resourceCulture);
			}
		}
		
		internal static string TestADFail {
			get {
				return ResourceManager.GetString("TestADFail", resourceCulture);
			}
		}
		
		internal static string TestADFailNoDomain {
			get {
				return ResourceManager.GetString("TestADFailNoDomain", resourceCulture);
			}
		}
		
		internal static string TestADOk {
			get {
				return ResourceManager.GetString("TestADOk", resourceCulture);
			}
		}
	}
}
