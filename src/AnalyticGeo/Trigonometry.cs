/*
 * Converts whole-degree angles to radians and keeps their sine and cosine in static fields that
 * are read through Sin and Cos. It also normalizes angles and tests them against arcs on a 0–359
 * circle.
 */
using System;

namespace AnalyticGeo
{
    // this class must not be inherited.
    public sealed class Trigonometry  // this class must not be inherited.
    {

        static double sin;
        static double cos;


        // extract sine and cosine of given angle
        public static double SetAngle(int Deg360)
        {
            // A negative angle keeps its sign, e.g. -90, and Math.Sin and Math.Cos give the right
            // values for it.
            Deg360 %= 360;
            double r = Deg360 * Math.PI / 180;
            sin = Math.Sin(r);
            cos = Math.Cos(r);
            return r;
        }

        // limit angle within 0~359
        public static int Standardize(int Degrees)
        {
            while (Degrees < 0)
                Degrees += 360;
            return Degrees % 360;
        }

        public static bool inRange(int deg, int startdeg, int enddeg)
        {
            while (startdeg < 0)
                startdeg += 360;
            startdeg %= 360;

            while (enddeg < 0)
                enddeg += 360;
            enddeg %= 360;

            // Lets the arc wrap past 360: start 350 and end 10 become 350..370, and deg 5 is
            // raised to 365, which falls inside.
            while (startdeg > enddeg)
                enddeg += 360;

            while (startdeg > deg)
                deg += 360;

            return deg >= startdeg && deg <= enddeg;
        }



        public static double Sin { get { return sin; } }

        public static double Cos { get { return cos; } }

    }
}
