/*
 * Holds the product's constant identity strings and an assembly-level attribute that carries a
 * version string.
 */
using System;

namespace DriverMetadata
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    class AssemblyVersionAttribute : Attribute
    {
        public AssemblyVersionAttribute(string version)
        {
            // A null version is rejected here, so Version is never null; its setter is private and
            // is used only in this constructor.
            if (version == null)
                throw new ArgumentNullException("version");
            this.Version = version;
        }
        public string Version { get; private set; }
    }

    static class ProductInfo
    {
        internal const string CompanyName = "Brimeto Inc.";
        internal const string ProductName = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc." ;
        internal const string ProductVersion = "2021.0.96.22908";
        internal const string AssemblyVersion = "2021.0.96.22908";
    }
}
