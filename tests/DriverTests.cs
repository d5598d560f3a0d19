using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Brimeto.Ssi;
using Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android;
using Brimeto.Ssi.DriverCommon.Core;
using Xunit;

public class DriverTests
{
    static readonly ITransformationFactory Factory = new SP80Driver().TransformationFactory;
    static readonly IITRFTransformer Itrf = Factory.CreateITRFTransformer();

    static string Grid(string text)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ggf");
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void HostFindsDriverItsInformationAndOneFactory()
    {
        var type = typeof(SP80Driver).Assembly.GetTypes().Single(t => t.GetCustomAttribute<SensorDriverAttribute>() != null);
        var info = (IDriverInformation)Activator.CreateInstance(type.GetCustomAttribute<SensorDriverAttribute>().Type);
        Assert.Equal(new Guid("41628196-9740-423F-9643-2A5902D4A5AD"), info.UniqueId);
        Assert.Equal("2021.0.96.22908", info.Version);
        var driver = (SP80Driver)Activator.CreateInstance(type);
        Assert.Same(driver.TransformationFactory, driver.TransformationFactory);
        Assert.True(driver.TransformationFactory.CheckITRFLib());
        Assert.True(driver.TransformationFactory.CheckGeoidNativeLib());
    }

    [Fact]
    public void GeoToXyzOnTheWgs84Ellipsoid()
    {
        Factory.GeoToXyz(0, 0, 0, out var x, out var y, out var z);
        Assert.Equal((6378137, 0, 0), (x, y, z));
        Factory.GeoToXyz(90, 0, 0, out x, out y, out z);
        Assert.Equal(6356752.314, z, 3);
    }

    [Fact]
    public void TransformAppliesFrameStepsAndPlateMotion()
    {
        Assert.True(Itrf.Transform("ITRF2020", "", 2015, 0, 0, 0, "ITRF2014", 2015, out _, out _, out var h));
        Assert.Equal(-0.0041, h, 0.0001);
        Assert.True(Itrf.Transform("ITRF2014", "Eurasia", 2010, 50, 10, 100, "ITRF2014", 2020, out var lat, out var lon, out _));
        Assert.Equal(0.16, (lat - 50) * 111229, 0.01);
        Assert.Equal(0.19, (lon - 10) * 71696, 0.01);
        Assert.True(Itrf.Transform("ITRF2014", "Eurasia", 1989, 50, 10, 100, "ETRF2014", 2020, out lat, out lon, out h));
        Assert.Equal(50, lat, 1e-9);
        Assert.Equal(10, lon, 1e-9);
        Assert.Equal(100, h, 1e-4);
    }

    [Fact]
    public void TransformRefusesUnknownFrameOrPlate()
    {
        Assert.False(Itrf.Transform("WGS99", null, 2010, 50, 10, 0, "ITRF2014", 2010, out var lat, out _, out _));
        Assert.True(double.IsNaN(lat));
        Assert.False(Itrf.Transform("ITRF2014", "Atlantis", 2010, 50, 10, 0, "ITRF2014", 2020, out _, out _, out _));
    }

    [Fact]
    public void DatumAndEpochLookups()
    {
        Assert.Equal("GDA2020", Itrf.GetDatumNameFromPosition(-33.9, 151.2, 0));
        Assert.Equal("ITRF2014", Itrf.GetDatumNameFromPosition(40, -100, 0));
        Assert.Equal(1989, Itrf.GetFrameReferenceEpoch("ETRF2014"));
        Assert.True(double.IsNaN(Itrf.GetFrameReferenceEpoch("ITRF1066")));
    }

    [Fact]
    public void GeoidLoadsGridAndInterpolates()
    {
        var geoid = Factory.CreateGeoidTransformer();
        Assert.Equal(0, geoid.Initialize(Grid("Test model\nWGS84\n10 20 0.5 1 2 2\n1 2\n3 4\n")));
        Assert.Equal("Test model", geoid.GeoidModelName);
        Assert.True(geoid.IsGeoidModelWGS84Based());
        Assert.Equal(0, geoid.CalculateGeoidUndulation(10.25, 20.25, 0, out var n));
        Assert.Equal(2.25, n, 9);
        Assert.Equal(3, geoid.CalculateGeoidUndulation(11, 20.5, 0, out n));
        Assert.True(double.IsNaN(n));
        ((IDisposable)geoid).Dispose();
        Assert.Equal(3, geoid.CalculateGeoidUndulation(10.25, 20.5, 0, out _));
    }

    [Fact]
    public void GeoidReportsMissingAndMalformedFiles()
    {
        var geoid = Factory.CreateGeoidTransformer();
        var absent = Path.Combine(Path.GetTempPath(), "absent.ggf");
        Assert.Equal(1, geoid.Initialize(absent));
        Assert.Equal(2, geoid.Initialize(Grid("M\nWGS84\n10 20 0.5 1 2 2\n1 2\n3\n")));
        Assert.Equal(2, geoid.Initialize(Grid("M\nWGS84\n10 20 0.5 1 2 2\n1 2\nx 4\n")));
        Factory.ValidateGeoidFileExtension("GRID.GGF");
        Assert.Throws<ArgumentException>(() => Factory.ValidateGeoidFileExtension("grid.txt"));
        Assert.Throws<FileNotFoundException>(() => Factory.ValidateGeoidFileExists(absent));
        Factory.ValidateGeoidFileExists(Grid(""));
    }
}
