using System;
using Brimeto.Ssi;


namespace DriverMetadata
{
    class DriverInformation : IDriverInformation
    {
        public Guid UniqueId
        {
            // A new Guid is parsed on each read, but always from the same string, so every call
            // yields an equal value.
            get { return new Guid("41628196-9740-423F-9643-2A5902D4A5AD"); }
        }

        public string DisplayName
        {
            get { return "Brimeto SP80 Proxy Driver"; }
        }

        public string Version
        {
            get { return ProductInfo.ProductVersion; }
        }

        public string Copyright
        {
            get { return ProductInfo.Copyright; }
        }

        public string LicenseName
        {
            get { return "SpectraPrecisionGNSS"; }
        }
    }
}
