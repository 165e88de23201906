/*
 * Exception raised by the certificate store code. It offers the standard constructors, including
 * the protected one used by runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace qualelia.CertificateStore
{
	[Serializable]
	public class CertificateStoreException : Exception
	{
		public CertificateStoreException() { }
		public CertificateStoreException(string message) : base(message) { }
		public CertificateStoreException(string message, Exception inner) : base(message, inner) { }
		protected CertificateStoreException(
		  SerializationInfo info,
		  StreamingContext context) : base(info, context) { }
	}
}
