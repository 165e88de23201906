/*
 * Lazily collects certificate infos from an ICertifiable tree depth-first, yielding an item's own
 * infos before recursing into each child.
 */
using System.Collections.Generic;

namespace qualelia.CertificateStore
{
	public static class CertificateInfoExt
	{

		public static IEnumerable<ICertificateInfo> GetAllCertInfos(this ICertifiable certifiable)
		{ 
			foreach (var info in certifiable.GetCertificateInfo())
			{
				yield return info;
			}
			foreach(var child in certifiable.GetCertifiableChildItems())
			{
				foreach(var info in child.GetAllCertInfos())
				{
					yield return info;
				}
			}
		}
	}
}
