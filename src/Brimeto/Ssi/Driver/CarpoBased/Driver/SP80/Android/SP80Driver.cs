/*
 * Defines the SP80 proxy GNSS driver, which keeps ProxyGnssDriver's behaviour but supplies its own
 * transformation factory.
 */
namespace Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android
{
    using Brimeto.Ssi;
    using Brimeto.Ssi.DriverCommon.Core;
    using Brimeto.Ssi.DriverProxy.Gnss.Android.Bridge;

    /// <summary>
    /// Class that inherit IPdoLoader for GnssDriver
    /// </summary>
    [SensorDriver(typeof(DriverMetadata.DriverInformation))]
    public class SP80Driver : ProxyGnssDriver
    {
        private ITransformationFactory m_transformationFactory;

        /// <summary>
        /// The factory is built on the first read and kept in the field, so later reads return that
        /// same instance.
        /// </summary>
        public override ITransformationFactory TransformationFactory { get => m_transformationFactory ?? (m_transformationFactory = new global::TransformationFactory.TransformationFactory()); }

    }
}
