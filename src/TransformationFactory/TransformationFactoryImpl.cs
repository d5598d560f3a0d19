/*
 * Adapts the static and instance APIs of the ITRF and geoid libraries to the driver's factory and
 * transformer interfaces. The factory has two availability probes. Each one calls a cheap static
 * library member and returns false only when that library type fails its static initialization.
 * The factory also has pass-through static helpers and creates transformer objects for callers.
 * Each transformer wraps one library instance created in its constructor and forwards calls
 * unchanged, and its explicit interface members delegate to the public ones.
 */
namespace TransformationFactory
{
    using System;
    using Brimeto.Ssi.DriverCommon.Core;
    using Brimeto.ITRF;

    /// <summary>
    /// This is container of the factory that implement ITransformationFactory.
    /// </summary>
    public class TransformationFactory : ITransformationFactory
    {
        public bool CheckITRFLib()
        {
            // Probes the ITRF library by converting the origin and discarding the result. Only
            // TypeInitializationException maps to false, so any other exception from the call
            // reaches the caller.
            try
            {
                ITRFTransformer.GeoToXyz(0, 0, 0, out _, out _, out _);
            }
            catch(TypeInitializationException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create ITRFTransformer
        /// </summary>
        public IITRFTransformer CreateITRFTransformer()
        {
            return new ITRFTransformerImpl();
        }

        public void GeoToXyz(in double srcL, in double srcG, in double srcH, out double xCurrent, out double yCurrent, out double zCurrent)
        {
            ITRFTransformer.GeoToXyz(srcL, srcG, srcH, out xCurrent, out yCurrent, out zCurrent);
        }

        /// <summary>
        /// This explicit interface implementation forwards to the public GeoToXyz, so calls through
        /// the interface and through the class take the same path.
        /// </summary>
        void ITransformationFactory.GeoToXyz(in double srcL, in double srcG, in double srcH, out double xCurrent, out double yCurrent, out double zCurrent)
        {
            GeoToXyz(srcL, srcG, srcH, out xCurrent, out yCurrent, out zCurrent);
        }


        /// <summary>
        /// Confirm the availability of geoid.
        /// </summary>
        /// <returns>false when the geoid library cannot be initialized</returns>
        public bool CheckGeoidNativeLib()
        {
            try
            {
                // The file name serves only to make the GeoidTransformer type load. As in
                // CheckITRFLib, only TypeInitializationException becomes false, and other
                // exceptions propagate.
                GeoidTransformer.ValidateFileExtension("testfile.ggf");
            }
            catch(TypeInitializationException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create GeoidTransformer
        /// </summary>
        public IGeoidTransformer CreateGeoidTransformer()
        {
            return new GeoidTransformerImpl();
        }

        /// <summary>
        /// Forwards to the library's static validator; these methods return nothing, so any failure
        /// reaches the caller as an exception.
        /// </summary>
        public void ValidateGeoidFileExtension(string value)
        {
            GeoidTransformer.ValidateFileExtension(value);
        }

        public void ValidateGeoidFileExists(string value)
        {
            GeoidTransformer.ValidateFileExists(value);
        }
    }

    
    /// <summary>
    /// Geoid transformer class. This is implementation of the geoid calculation that use GeoidTransformer library.
    /// </summary>
    public class GeoidTransformerImpl : IGeoidTransformer, IDisposable
    {
        /// <summary>
        /// Each wrapper creates and owns its own GeoidTransformer, which Dispose releases, so
        /// callers should dispose the wrapper when they are done with it.
        /// </summary>
        public GeoidTransformerImpl()
        {
            m_geoidTransformer = new GeoidTransformer();
        }

        public void Dispose()
        {
            m_geoidTransformer.Dispose();
        }

        /// <summary>
        /// Returns the library's integer status unchanged; this class does not interpret it.
        /// </summary>
        public int Initialize(string geoidGridFileFullPath)
        {
            return m_geoidTransformer.Initialize(geoidGridFileFullPath);
        }

        public bool IsGeoidModelWGS84Based()
        {
            return m_geoidTransformer.IsGeoidModelWGS84Based();
        }

        public string GeoidModelName
        {
            get
            {
                return m_geoidTransformer.GeoidModelName;
            }
        }

        /// <summary>
        /// This explicit interface member routes to the public overload, so both entry points give
        /// the same status and undulation.
        /// </summary>
        int IGeoidTransformer.CalculateGeoidUndulation(in double latitude, in double longitude, in double height, out double undulation)
        {
            return CalculateGeoidUndulation(latitude, longitude, height, out undulation);
        }

        public int CalculateGeoidUndulation(in double latitude, in double longitude, in double height, out double undulation)
        {
            return m_geoidTransformer.CalculateGeoidUndulation(latitude, longitude, height, out undulation);
        }

        /// <summary>
        /// Assigned only in the constructor; every member of this class acts through this one
        /// instance.
        /// </summary>
        private GeoidTransformer m_geoidTransformer;
    }
    

    /// <summary>
    /// ITRF transformer class. This is implementation of the transformation that use ITRFTransformer library.
    /// </summary>
    public class ITRFTransformerImpl : IITRFTransformer
    {
        /// <summary>
        /// Each wrapper creates its own ITRFTransformer; unlike the geoid wrapper, this class does
        /// not implement IDisposable.
        /// </summary>
        public ITRFTransformerImpl()
        {
            m_iTRFTransformer = new ITRFTransformer();
        }

        string IITRFTransformer.GetDatumNameFromPosition(in double latitude, in double longitude, in double height)
        {
            return GetDatumNameFromPosition(latitude, longitude, height);
        }

        bool IITRFTransformer.Transform(string sourceFrame, string longPlateName, in double srcEpoch, in double srcL, in double srcG, in double srcH, string destinationFrame, in double destEpoch, out double destL, out double destG, out double destH)
        {
            return Transform(sourceFrame, longPlateName, srcEpoch, srcL, srcG, srcH, destinationFrame, destEpoch, out destL, out destG, out destH);
        }
        
        public string GetDatumNameFromPosition(in double latitude, in double longitude, in double height)
        {
            return m_iTRFTransformer.GetDatumNameFromPosition(latitude, longitude, height);
        }

        public double GetFrameReferenceEpoch(string frame)
        {
            return m_iTRFTransformer.GetFrameReferenceEpoch(frame);
        }

        /// <summary>
        /// Passes every argument through in the same order and returns the library's success flag
        /// unchanged.
        /// </summary>
        public bool Transform(string sourceFrame, string longPlateName, in double srcEpoch, in double srcL, in double srcG, in double srcH, string destinationFrame, in double destEpoch, out double destL, out double destG, out double destH)
        {
            return m_iTRFTransformer.Transform(sourceFrame, longPlateName, srcEpoch, srcL, srcG, srcH, destinationFrame, destEpoch, out destL, out destG, out destH);
        }

        ITRFTransformer m_iTRFTransformer;
    }
}
