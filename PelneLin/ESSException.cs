/*
 * A bare exception type that adds only a parameterless constructor.
 */
using System;
using System.Windows.Forms;
using System.Security;

namespace PelneLin
{
	class ESSException : Exception
	{
		public ESSException()
			: base()
		{
		}
	}

}
