/*
 * Checks ADHelper name handling. A domain, name and SID encoded together decode back to the same
 * parts and show as domain\name. A name with no domain part is refused.
 */
using qualelia.User;
using Xunit;

namespace qualelia.Tests
{
	public class UserTests
	{
		[Fact]
		public void EncodedNameDecodesToItsParts()
		{
			var encoded = ADHelper.EncodeName("CORP", "anna", "S-1-5-21-1-2-3-1001");
			Assert.Equal("CORP\\anna", ADHelper.GetDisplayNameFromEncodedName(encoded));
			Assert.True(ADHelper.DecodeName(encoded, out var domain, out var name, out var sid));
			Assert.Equal(("CORP", "anna", "S-1-5-21-1-2-3-1001"), (domain, name, sid));
			// Each DC part of the distinguished name is joined with dots; the CN and OU parts are
			// left out.
			Assert.Equal("corp.example.com", ADHelper.ParseDomainFromDistinguishedName("CN=anna,OU=Staff,DC=corp,DC=example,DC=com"));
		}

		[Fact]
		public void NameWithoutDomainIsRefused()
		{
			Assert.False(ADHelper.SplitADName("anna", out _, out _));
			Assert.False(ADHelper.DecodeName("anna\tS-1-5-21-1", out _, out _, out _));
		}
	}
}
