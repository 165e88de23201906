using Google.Protobuf;
using selnoNix.V1;
using Xunit;

namespace qualelia.Tests
{
	public class HdApiMessagesTests
	{
		[Fact]
		public void ApiVersionIsReadFromTheDescriptor()
		{
			// ProtoVersion is a custom option on the proto file, read through the service's file
			// descriptor.
			string version = HdApiService.Descriptor.File.GetOptions().GetExtension(SelnoNixExtensions.ProtoVersion);
			Assert.False(string.IsNullOrEmpty(version));
		}

		[Fact]
		public void MessageSurvivesSerialisation()
		{
			var sent = new GetHdInformationResponse { Title = "HD", CurrentHdTime = 638000000000000000L, License = new LicenseInformation { Valid = true, SerialNumber = "S-1" } };
			var read = GetHdInformationResponse.Parser.ParseFrom(sent.ToByteArray());
			// Generated protobuf messages compare by field values, so this checks every field, the
			// nested license included.
			Assert.Equal(sent, read);
			Assert.Equal("S-1", read.License.SerialNumber);
		}
	}
}
