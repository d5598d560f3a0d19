// Plain stand-in for the sensor host's types that the driver is built against; it holds no logic.
using System;

namespace Brimeto.Ssi
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SensorDriverAttribute : Attribute
    {
        public SensorDriverAttribute(Type driverInformation)
        {
            Type = driverInformation;
        }

        public Type Type { get; }
    }

    public interface IDriverInformation
    {
        Guid UniqueId { get; }
        string DisplayName { get; }
        string Version { get; }
        string Copyright { get; }
        string LicenseName { get; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Core
{
    public interface ITransformationFactory
    {
        bool CheckITRFLib();
        IITRFTransformer CreateITRFTransformer();
        void GeoToXyz(in double srcL, in double srcG, in double srcH, out double xCurrent, out double yCurrent, out double zCurrent);
        bool CheckGeoidNativeLib();
        IGeoidTransformer CreateGeoidTransformer();
        void ValidateGeoidFileExtension(string value);
        void ValidateGeoidFileExists(string value);
    }

    public interface IITRFTransformer
    {
        string GetDatumNameFromPosition(in double latitude, in double longitude, in double height);
        double GetFrameReferenceEpoch(string frame);
        bool Transform(string sourceFrame, string longPlateName, in double srcEpoch, in double srcL, in double srcG, in double srcH, string destinationFrame, in double destEpoch, out double destL, out double destG, out double destH);
    }

    public interface IGeoidTransformer
    {
        int Initialize(string geoidGridFileFullPath);
        bool IsGeoidModelWGS84Based();
        string GeoidModelName { get; }
        int CalculateGeoidUndulation(in double latitude, in double longitude, in double height, out double undulation);
    }
}

namespace Brimeto.Ssi.DriverProxy.Gnss.Android.Bridge
{
    using Brimeto.Ssi.DriverCommon.Core;

    public abstract class ProxyGnssDriver
    {
        public abstract ITransformationFactory TransformationFactory { get; }
    }
}
