// Does the sensor host's part: loads the driver assembly, finds its [SensorDriver] class, creates the driver and
// its information by reflection and runs the command on the command line through the driver.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Brimeto.Ssi;
using Brimeto.Ssi.DriverProxy.Gnss.Android.Bridge;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var type = Assembly.Load("SP80Driver").GetTypes().Single(t => t.GetCustomAttribute<SensorDriverAttribute>() != null);
var info = (IDriverInformation)Activator.CreateInstance(type.GetCustomAttribute<SensorDriverAttribute>().Type);
var factory = ((ProxyGnssDriver)Activator.CreateInstance(type)).TransformationFactory;
double D(int i) => double.Parse(args[i]);
try
{
    switch (args.FirstOrDefault())
    {
        case "info":
            Console.WriteLine($"{info.DisplayName} {info.Version}\n{info.UniqueId}\n{info.Copyright}\nlicence: {info.LicenseName}");
            Console.WriteLine($"ITRF library: {factory.CheckITRFLib()}, geoid library: {factory.CheckGeoidNativeLib()}");
            break;
        case "xyz":
            factory.GeoToXyz(D(1), D(2), D(3), out var x, out var y, out var z);
            Console.WriteLine($"X {x:F4} Y {y:F4} Z {z:F4}");
            break;
        case "datum":
            Console.WriteLine(factory.CreateITRFTransformer().GetDatumNameFromPosition(D(1), D(2), D(3)));
            break;
        case "epoch":
            Console.WriteLine(factory.CreateITRFTransformer().GetFrameReferenceEpoch(args[1]));
            break;
        case "transform":
            var ok = factory.CreateITRFTransformer().Transform(args[1], args[2], D(3), D(4), D(5), D(6), args[7], D(8), out var lat, out var lon, out var h);
            Console.WriteLine($"{ok}: {lat:F10} {lon:F10} {h:F4}");
            break;
        case "geoid":
            factory.ValidateGeoidFileExtension(args[1]);
            factory.ValidateGeoidFileExists(args[1]);
            var geoid = factory.CreateGeoidTransformer();
            Console.WriteLine($"Initialize: {geoid.Initialize(args[1])}, model: {geoid.GeoidModelName}, WGS84 based: {geoid.IsGeoidModelWGS84Based()}");
            Console.WriteLine($"CalculateGeoidUndulation: {geoid.CalculateGeoidUndulation(D(2), D(3), D(4), out var n)}, undulation {n:F4}");
            ((IDisposable)geoid).Dispose();
            break;
        default:
            Console.WriteLine("commands: info, xyz, datum, epoch, transform, geoid; README.md gives their arguments");
            return 1;
    }
}
catch (Exception e) when (e is ArgumentException || e is System.IO.IOException)
{
    Console.WriteLine(e.Message);
    return 1;
}
return 0;
