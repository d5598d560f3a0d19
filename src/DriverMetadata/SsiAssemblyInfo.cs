using System.Reflection;
using DriverMetadata;

[assembly: AssemblyCompany(ProductInfo.CompanyName)]
[assembly: AssemblyProduct(ProductInfo.ProductName)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: DriverMetadata.AssemblyVersion(ProductInfo.AssemblyVersion)]
