/*
 * Holds build-time product constants that the About dialog reads for its labels. Being const, each
 * value is compiled into every caller.
 */
namespace Autodesk.Belretec
{
	internal class AssemblyInformation
	{
		public const string BuildTag = "C3D_1308_20260729_0612";

		public const string Comments = "";

		public const string CompanyName = "Autodesk, Inc.";

		public const string ProductName = "Autodesk Civil 3D";

		public const string ProductVersion = "13.9.1308.0";

		public const string LegalTrademarks = "";

		public const string CopyrightNotice = "©" + CompanyName + " 1998-2026. All rights reserved.";

		/// <summary>
		/// This always equals ProductVersion.
		/// </summary>
		public const string FileVersion = ProductVersion;

		public const string ReleaseYear = "2027";
	}
}
