// Stands in for Mono.Android's Android.Locations.Location: the distance between two points on
// the WGS84 ellipsoid, by Vincenty's inverse formula.
using System;

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        private const double SemiMajorAxis = 6378137.0;
        private const double Flattening = 1 / 298.257223563;
        private const double SemiMinorAxis = SemiMajorAxis * (1 - Flattening);

        /// <summary>
        /// Writes the distance in metres into results[0].
        /// </summary>
        public static void DistanceBetween(double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
        {
            if (results == null || results.Length < 1)
            {
                // Android throws Java's IllegalArgumentException here instead.
                throw new ArgumentException("results is null or has length < 1");
            }

            double l = ToRadians(endLongitude - startLongitude);
            double u1 = Math.Atan((1 - Flattening) * Math.Tan(ToRadians(startLatitude)));
            double u2 = Math.Atan((1 - Flattening) * Math.Tan(ToRadians(endLatitude)));
            double sinU1 = Math.Sin(u1), cosU1 = Math.Cos(u1);
            double sinU2 = Math.Sin(u2), cosU2 = Math.Cos(u2);

            double lambda = l;
            double sinSigma = 0, cosSigma = 0, sigma = 0, cosSqAlpha = 0, cos2SigmaM = 0;
            // Nearly antipodal points may not converge; the last iteration is used then.
            for (int i = 0; i < 100; i++)
            {
                // Android's own loop stops after 20 iterations; this one allows up to 100.
                double sinLambda = Math.Sin(lambda), cosLambda = Math.Cos(lambda);
                double a = cosU2 * sinLambda;
                double b = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
                sinSigma = Math.Sqrt(a * a + b * b);
                if (sinSigma == 0)
                {
                    results[0] = 0;
                    return;
                }
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                // Both points on the equator: cos²α is 0 and the term drops out.
                cos2SigmaM = cosSqAlpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha;
                double c = Flattening / 16 * cosSqAlpha * (4 + Flattening * (4 - 3 * cosSqAlpha));
                double previous = lambda;
                lambda = l + (1 - c) * Flattening * sinAlpha
                    * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
                if (Math.Abs(lambda - previous) < 1e-12)
                {
                    break;
                }
            }

            double uSq = cosSqAlpha * (SemiMajorAxis * SemiMajorAxis - SemiMinorAxis * SemiMinorAxis) / (SemiMinorAxis * SemiMinorAxis);
            double bigA = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double bigB = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = bigB * sinSigma * (cos2SigmaM + bigB / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                - bigB / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            // Only the distance is written; Android also puts the initial bearing into results[1]
            // and the final bearing into results[2] when the array is long enough.
            results[0] = (float)(SemiMinorAxis * bigA * (sigma - deltaSigma));
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
