using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Lorrora.Lib;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("TalbeVio")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Agency")]
[assembly: AssemblyProduct("Overseer")]
[assembly: AssemblyCopyright("Copyright ©  Example Agency 2010")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: UseVersioning]
[assembly: InternalsVisibleTo("TalbeVio.Tests")]

// This sets the default COM visibility of types in the assembly to invisible.
// If you need to expose a type to COM, use [ComVisible(true)] on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("ef8325b6-8c15-4b2f-976b-26b292008be1")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("6.0.2.0")]
