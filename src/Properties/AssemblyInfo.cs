using System.Reflection;
using Autodesk.Belretec;

[assembly: AssemblyDescription(AssemblyInformation.Comments)]
[assembly: AssemblyCompany(AssemblyInformation.CompanyName)]
[assembly: AssemblyProduct(AssemblyInformation.ProductName)]
[assembly: AssemblyCopyright(AssemblyInformation.CopyrightNotice)]
[assembly: AssemblyTrademark(AssemblyInformation.LegalTrademarks)]
[assembly: AssemblyVersion(AssemblyInformation.ProductVersion)]
[assembly: AssemblyFileVersion(AssemblyInformation.FileVersion)]
[assembly: AssemblyInformationalVersion(AssemblyInformation.ProductVersion)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ShortcutEditor.Tests")]
